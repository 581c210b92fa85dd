/*
 * Declares the options of the background-modifier tag, which can be written as BACKGROUNDMODIFIER,
 * BGMOD or BACKGROUNDMOD. Only the id is required; the parser fills every other option with its
 * default or leaves it unset.
 */
using CommandLine;
using JetBrains.Annotations;

namespace Dialogue
{
    [Verb("BACKGROUNDMODIFIER", aliases: new string[] { "BGMOD", "BACKGROUNDMOD" })]
    public class BGModVerbOption
    {
        [Option('i', "id", Required = true)] public string Id { get; set; }
        [Option("loop", Required = false)] public bool? loop { get; set; }
        // A tag without a mode therefore adds or replaces a modifier; REMOVE takes one off by id.
        [Option('m', "mode", Default = "REPLACE", Required = false)] public string Mode { get; set; }
        [Option('p', "place", Required = false)] public string PlaceTag { get; set; }
        [Option("bounceTimes", Default = 0, Required = false)] public int BounceTimes { get; set; }
        // The sign comes from the matching IsMinus flag, so a value of 3 with the flag set becomes
        // -3 in the modifier's target.
        [Option("positionTargetX", Required = false)] public float PositionTargetX { get; set; }
        [Option("positionTargetXIsMinus", Required = false)] public bool PositionTargetXIsMinus { get; set; }
        [Option("positionTargetY", Required = false)] public float PositionTargetY { get; set; }
        [Option("positionTargetYIsMinus", Required = false)] public bool PositionTargetYIsMinus { get; set; }
        [Option("positionTargetZ", Required = false)] public float PositionTargetZ { get; set; }
        
        [Option("positionTargetZIsMinus", Required = false)]
        public bool PositionTargetZIsMinus { get; set; }
        
        // Duration is used both to set up the modifier and, on REMOVE, to decide whether a
        // positive-duration flag is passed.
        [Option("duration", Default = 0.5f, Required = false)] public float Duration { get; set; }
        [Option("strength", Default = 1f, Required = false)] public float Strength { get; set; }
        [Option("vibrato", Default = 10f, Required = false)] public float Vibrato { get; set; }
        [Option("randomness", Default = 90f, Required = false)] public float Randomness { get; set; }
        [Option("snapping", Default = false, Required = false)] public bool Snapping { get; set; }
        [Option("fadeOut", Default = true, Required = false)] public bool FadeOut { get; set; }
    }
}
