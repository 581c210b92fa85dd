// Stand-in for the Ink runtime (Ink, Ink.Runtime): reads a small part of ink's own story syntax, written from this project's calls.
namespace Ink
{
    public enum ErrorType { Author, Warning, Error }

    public delegate void ErrorHandler(string message, ErrorType type);
}
