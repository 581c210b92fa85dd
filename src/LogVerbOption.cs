/*
 * Declares a log verb, marked as the parser's default verb, with one required text option.
 */
using CommandLine;

namespace Dialogue
{
    [Verb("log", isDefault: true)]
    public class LogVerbOption
    {
        [Option('t', "text", Required = true)] public string Text { get; set; }
    }
}
