// Stand-in for the Ink runtime (Ink, Ink.Runtime): reads a small part of ink's own story syntax, written from this project's calls.
using System.Collections.Generic;

namespace Ink.Runtime
{
    internal enum Kind { Text, Tags, Assign, Divert, Choice, End }

    internal class Instruction
    {
        public Kind Kind;
        public string Text;
        public string Target;
        public object Value;
        public List<string> Tags = new List<string>();
    }
}
