/*
 * Declares no verb type and leaves Run empty, so this ware takes no part in tag dispatch.
 */
using System;
using Commands;

namespace Dialogue
{
    /// <summary>
    /// Implementation of the audio_vo cli command
    /// </summary>
    public class AudioVoInstructionWare : InstructionWareBase
    {
        /// <summary>
        /// Returning null keeps this ware out of the coordinator's verb list, so no parsed tag can
        /// ever match it.
        /// </summary>
        public override Type GetVerbHandlingType()
        {
            return null;
        }

        public override void Run(object typeVerb, string tag)
        {
        }

        public AudioVoInstructionWare(CommandManager commandManager) : base(commandManager)
        {
        }
    }
}
