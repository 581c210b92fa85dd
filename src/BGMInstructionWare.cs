/*
 * Turns a parsed BGM tag into a BGMChangeCommand. The mode string picks play or stop, and the id,
 * millisecond transition length and loop flag pass through unchanged.
 */
using System;
using Architecture;
using Background;
using Commands;
using UnityEngine;

namespace Dialogue
{
    public class BGMInstructionWare : InstructionWareBase
    {
        private AudioManager _audioManager;

        public override Type GetVerbHandlingType() => typeof(BGMVerbOption);
        
        public override void Run(object typeVerb, string tag)
        {
            var verb = typeVerb as BGMVerbOption;
            // Only "PLAY" (any case) plays; every other mode value stops.
            ChangeBGMMode mode = verb.Mode.EqualsEx("PLAY") ? ChangeBGMMode.Play : ChangeBGMMode.Stop;
            // Example: "BGM -i theme -m stop" gives Stop with the default 1000 ms transition and
            // loop true.
            Command.Create<BGMChangeCommand>().Supply(verb.Id, mode, verb.TransitionDurationMs, verb.loop).Execute();
        }

        public BGMInstructionWare(CommandManager commandManager) : base(commandManager)
        {
        }

    }
}
