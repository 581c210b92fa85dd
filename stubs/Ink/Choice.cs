// Stand-in for the Ink runtime (Ink, Ink.Runtime): reads a small part of ink's own story syntax, written from this project's calls.
namespace Ink.Runtime
{
    public class Choice
    {
        public string text { get; internal set; }
        public int index { get; internal set; }
        internal string target;
        internal int after;
    }
}
