/*
 * Declares no verb type and does nothing in Run, so the coordinator never dispatches a tag to this
 * ware.
 */
using System;
using Architecture;
using Commands;

namespace Dialogue
{
    public class ExitCharacterInstructionWare : InstructionWareBase
    {
        public override Type GetVerbHandlingType()
        {
            return null;
        }

        public override void Run(object typeVerb, string tag)
        {
        }

        public ExitCharacterInstructionWare(CommandManager commandManager) : base(commandManager)
        {
        }
    }
}
