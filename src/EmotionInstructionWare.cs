/*
 * A ware built with the dialogue and character managers that declares no verb type and has an
 * empty Run. Returning null from GetVerbHandlingType keeps it out of the coordinator's verb list,
 * so no tag reaches it.
 */
using System;
using Background;
using Commands;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    public class EmotionInstructionWare : InstructionWareBase
    {
        private readonly BaseDialogueManager _dialogueManager;
        private readonly ICharacterManager _characterManager;

        public override Type GetVerbHandlingType()
        {
            return null;
        }

        public override void Run(object typeVerb, string tag)
        {
        }

        public EmotionInstructionWare(CommandManager commandManager, BaseDialogueManager dialogueManager,
            ICharacterManager characterManager) : base(commandManager)
        {
            _dialogueManager = dialogueManager;
            _characterManager = characterManager;
        }
    }
}
