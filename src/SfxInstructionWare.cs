/*
 * Turns an SFX tag into a ChangeSFXCommand carrying the sound id, a play or stop mode, and the
 * loop flag.
 */
using System;
using Architecture;
using Commands;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Dialogue
{
    public class SfxInstructionWare : InstructionWareBase
    {
        private IAudioManager _audioManager;

        public SfxInstructionWare(CommandManager commandManager, IAudioManager audioManager) : base(commandManager)
        {
            _audioManager = audioManager;
        }

        public override Type GetVerbHandlingType() => typeof(SFXVerbOption);

        public override void Run(object typeVerb, string tag)
        {
            var verb = typeVerb as SFXVerbOption;
            var mode = GetMode(verb.Mode);

            Command.Create<ChangeSFXCommand>().Supply(verb.Id, mode, verb.Loop).Execute();
        }

        /// <summary>
        /// Upper-cases the mode first, so "play" and "Play" both give Play. Any other value, e.g.
        /// "pause", maps to Stop.
        /// </summary>
        private ChangeSFXType GetMode(string mode)
        {
            mode = mode.ToUpperInvariant();
            switch (mode)
            {
                case "PLAY":
                    return ChangeSFXType.Play;
                case "STOP":
                    return ChangeSFXType.Stop;
            }

            return ChangeSFXType.Stop;
        }
    }
}
