/*
 * Splits instruction text into pieces by a separator, ':' unless another is given. Paramiter keeps
 * each piece trimmed with its case kept, and reading past the end gives null. The obsolete
 * WordSplitter uppercases the text first and fills a SplitCollection. There an index counts as
 * present only when its Split has text, and Split answers simple bool questions about that text.
 */
using System.Collections.Generic;
using System.Linq;

using Architecture;

using JetBrains.Annotations;
using UnityEngine;

namespace Dialogue
{
    /// <summary>
    ///     This class is responsible for taking an instruction and go through it. it also knows which parameters read the
    ///     instructions
    /// </summary>
    /// 
    public class Paramiter
    {
        public List<Param> Params = new List<Param>();

        [CanBeNull]
        public string GetText(int index)
        {
            return Get(index)?.text;
        }

        [CanBeNull]
        public Param Get(int index)
        {
            // ElementAtOrDefault gives null past the end, so GetText returns null for a missing
            // index.
            return Params.ElementAtOrDefault(index);
        }

        /// <summary>
        /// "BG : forest : fade" gives "BG", "forest" and "fade". An empty line gives a single empty
        /// param.
        /// </summary>
        public static Paramiter Set(string line, char seperator = ':')
        {
            var p = new Paramiter();
            line.Split(seperator).ToList().ForEach(e =>
            {
                p.Params.Add(new Param
                {
                    text = e.Trim(),
                });
            });
            return p;
        }
    }

    public class Param
    {
        [CanBeNull] public string text;

        public bool Equals(string textToCheck)
        {
            // Comparison goes through EqualsEx with the argument as receiver.
            return textToCheck.EqualsEx(text);
        }

        public bool EqualsAny(params string[] textsToCheck)
        {
            return textsToCheck.Any(e => e.EqualsEx(text));
        }
    }

    [System.Obsolete]
    public class WordSplitter
    {
        /// <summary>
        /// Splits the text 
        /// </summary>
        public static SplitCollection Split(string wordToProcess, char separator = ':')
        {

            // Uppercasing here is what lets Split.IsTrue match "TRUE" case-sensitively.
            wordToProcess= wordToProcess.ToUpperInvariant();

            var split = wordToProcess.Split(separator).ToList();
            split.TrimAll();
            var splitCollection = new SplitCollection();
            foreach (var s in split)
            {
                splitCollection.Splits.Add(new Split()
                {
                    text = s,
                });
            }

            return splitCollection;
        }
    
        }

    public class SplitCollection
    {
        public List<Split> Splits;

        public SplitCollection()
        {
            Splits = new List<Split>();
        }

        /// <summary>
        /// Returns false both past the end and for an empty split. Example: with two splits, index
        /// 2 is false.
        /// </summary>
        public bool IsParamExist(int index)
        {
            if (index > Splits.Count - 1)
            {
                return false;
            }

            return !Splits[index].IsEmpty();
        }

        public Split Get(int index)
        {
            return IsParamExist(index) ? Splits[index] : null;
        }

        public void InsertEmptyAt(int index)
        {
            // An index equal to Count returns without inserting, so this cannot append at the end.
            if (index > Splits.Count - 1)
            {
                return;
            }

            Splits.Insert(index, new Split());
        }
    }

    public class Split
    {

        public string text;

        public bool IsEmpty()
        {
            return text == null || string.IsNullOrEmpty(text);
        }

        public bool IsBool()
        {
            // "1", "0", and true or false in any case count as bool.
            return text == "1" || text == "0" || text.ToUpperInvariant() == "TRUE" ||
                   text.ToUpperInvariant() == "FALSE";
        }

        public bool IsTrue()
        {
            // Checks the start of the text with case kept, so "10" counts as true and "true" does
            // not unless already uppercased.
            return text.StartsWith("1") || text.StartsWith("TRUE");
        }
    }
}
