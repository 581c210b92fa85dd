using System.Linq;
using Architecture;
using Dialogue;
using Zenject;

namespace CharacterManagement
{
    public class CharacterManager : ICharacterManager
    {
        [Inject] private CharacterLibrary _characterLibrary;
        [Inject] private IDialogueManager _dialogueManager;

        public bool IsCharacterDefinedInGameByIdOrNameOrAlias(string text, out ICharacter character)
        {
            character = this.GetCharacterDefinedInGameByIdOrNameOrAlias(text);
            return character != null;
        }

        public ICharacter GetCharacterDefinedInGameByIdOrNameOrAlias(string text) =>
            this._characterLibrary.characters.FirstOrDefault(e => text.EqualsEx(e.Id) || text.EqualsEx(e.Name) || e.Aliases.Any(text.EqualsEx));

        public string GetPresentableName(ICharacter character) => character?.GetName() ?? "";

        public CharacterLibrary GetCharacterLibrary() => this._characterLibrary;

        public void ExitCharacter(ICharacter character)
        {
            if (this._dialogueManager.CurrentSpeaker != character) return;
            this._dialogueManager.CurrentSpeaker = null;
            this._dialogueManager.GetLastUsedChatPlace()?.HideSpeaker();
        }
    }
}
