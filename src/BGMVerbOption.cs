/*
 * Declares the BGM tag options for the command-line parser. Every option is optional, so a bare
 * "BGM" parses with mode PLAY, loop on and a 1000 ms transition.
 */
using CommandLine;
using JetBrains.Annotations;

namespace Dialogue
{
    [Verb("BGM", aliases: null)]
    public class BGMVerbOption
    {
        [Option('i', "id", Required = false)] [CanBeNull] public string Id { get; set; }
        [Option('m', "mode", Default = "PLAY", Required = false)] public string Mode { get; set; }
        [Option('l', "loop", Default = true, Required = false)] public bool loop { get; set; }
        [Option('d', "transitionDurationMs", Default = 1000, Required = false)] public int TransitionDurationMs { get; set; }
    }
}
