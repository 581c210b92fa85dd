/*
 * A ware with no verb type and an empty Run. Because its type is null, the coordinator never
 * parses or routes a tag to it.
 */
using System;
using Commands;
using Debug = UnityEngine.Debug;

namespace Dialogue
{
    public class EnterCharacterInstructionWare : InstructionWareBase
    {
        public override Type GetVerbHandlingType()
        {
            return null;
        }

        public override void Run(object typeVerb, string tag)
        {
        }

        public EnterCharacterInstructionWare(CommandManager commandManager) : base(commandManager)
        {
        }
    }
}
