/*
 * Declares the SFX tag options. Only the id is required; mode defaults to play, loop and instant
 * to off, and duration to 1.
 */
using CommandLine;
using JetBrains.Annotations;

namespace Dialogue
{
    [Verb("SFX", aliases: null)]
    public class SFXVerbOption
    {
        [Option('i', "id", Required = true)] public string Id { get; set; }
        [Option('m', "mode", Default = "play", Required = false)] public string Mode { get; set; }
        [Option('l', "loop", Default = false, Required = false)] public bool Loop { get; set; }
        [Option('n', "instant", Default = false, Required = false)] public bool Instant { get; set; }
        [Option('d', "duration", Default = 1, Required = false)] public float Duration { get; set; }
    }
}
