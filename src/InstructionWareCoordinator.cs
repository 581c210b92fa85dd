/*
 * Sends a tag string to one registered ware. ExecuteByTag splits the tag on spaces and parses it
 * against the verb types of all registered wares, using a case-insensitive, culture-invariant
 * command-line parser. It then picks the ware whose verb type has the same name as the parsed
 * object's type and calls its Run. Parse failures and unmatched types are logged and dropped. The
 * passives collection is public so wares can read dialogue mode state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Architecture;
using Commands;
using CommandLine;
using JetBrains.Annotations;
using UnityEngine;

namespace Dialogue
{
    public class InstructionWareCoordinator
    {
        public readonly DMPassivesCollection _dmPassivesCollection;
        private List<InstructionWareBase> _wares;
        private Parser parser;

        public InstructionWareCoordinator(DMPassivesCollection dmPassivesCollection)
        {
            _dmPassivesCollection = dmPassivesCollection;
            _wares = new List<InstructionWareBase>();
            // Names in tags match regardless of case, and invariant culture parses decimals such
            // as 0.5 the same way on every system locale.
            parser = new Parser(settings =>
            {
                settings.CaseSensitive = false;
                settings.ParsingCulture = CultureInfo.InvariantCulture;
            });
        }

        private Type[] GetAllVerbs()
        {
            // Wares that return null are left out, so they never add a verb to parsing.
            return _wares.Select(e => e.GetVerbHandlingType()).Where(r => r != null).ToArray();
        }

        public void ExecuteByTag(string tag)
        {
            var result = ParseToVerb(tag);

            if (result == null)
            {
                Debug.LogWarning("No verb assigned to tag could be found");
                return;
            }
            
            var ware = GetWareThatParsesVerbByVerbTypeName(result.GetType().Name);

            if (ware == null)
            {
                Debug.Log("VerbOption assigned, but ware with type not found. " + result.GetType().Name); 
            }

            if (ware == null) return;
             ware.Run(result,tag);
        }

        [CanBeNull]
        private object ParseToVerb(string tag)
        {
            object verb = null;
            // A plain space split, so a quoted value is split as well: log -t "hi there" becomes
            // four tokens.
            var splitTagByWhiteSpace = tag.Split(" ", StringSplitOptions.None);
            var verbs = GetAllVerbs();

            parser.ParseArguments(splitTagByWhiteSpace, verbs)
                .WithParsed((typeVerb) => { verb = typeVerb; })
                .WithNotParsed(err => { Error(err, tag); });

            return verb;
        }

        /// <summary>
        /// Matching is by simple type name, and List.Find returns the first registered ware that
        /// matches.
        /// </summary>
        private InstructionWareBase GetWareThatParsesVerbByVerbTypeName(string typeName)
        {
            // GetWare can handle this verb
            return _wares.Find(
                ware => typeName.EqualsEx(ware.GetVerbHandlingType()?.Name)
            );
        }

        private void Error(IEnumerable<Error> errors, string tag)
        {
            errors.ToList().ForEach(err =>
            {
                Debug.LogWarning("Error parse: " + tag + " with error: " + err.Tag);
            });
        }

        public void AddWare(InstructionWareBase instructionWare)
        {
            // A duplicate ware is not added again, but it is still given this coordinator.
            if (!_wares.Contains(instructionWare))
                _wares.Add(instructionWare);

            instructionWare.SetCoordinator(this);
        }
    }
}
