/*
 * Declares the background tag options, also reachable as BACKGROUND. The id is required. If left
 * out, the mode falls back to REPLACE, the transition to "default", the delay to 0 and
 * transitionDuration to 0.5.
 */
using CommandLine;
using JetBrains.Annotations;

namespace Dialogue
{
    [Verb("BG", aliases: new string[] { "BACKGROUND" })]
    public class BGVerbOption
    {
        [Option('i', "id", Required = true)]
        [CanBeNull]
        public string Id { get; set; }

        // Nullable, so BackgroundInstructionWare can tell an omitted loop option from an explicit
        // false.
        [Option('l', "loop", Required = false)]
        public bool? loop { get; set; }

        [Option('m', "mode", Default = "REPLACE", Required = false)]
        public string Mode { get; set; }

        [Option('p', "place", Required = false)]
        public string PlaceTag { get; set; }

        [Option("transitionId", Default = "default", Required = false)]
        public string TransitionId { get; set; }

        [Option('d', "delay", Default = 0, Required = false)]
        public float Delay { get; set; }

        [Option("transitionDuration", Default = 0.50f, Required = false)]
        public float TransitionDuration { get; set; }
    }
}
