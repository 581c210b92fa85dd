/*
 * An undoable command that changes the current speaker. ExecuteInternal fails without changing
 * anything when no speaker was supplied or the speaker matches the current one. Otherwise it
 * records the current speaker, last speaker and last-used chat. It then moves the current speaker
 * into LastSpeaker, sets the new one, pushes it to the chat and raises SpeakerChanged. Undo
 * restores LastSpeaker and either puts the previous speaker back or, when there was none, exits
 * the new speaker through the character manager.
 */
using Commands;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Dialogue
{
    public class SpeakerChangeCommand : Command
    {
        public ICharacter NewSpeaker;
        private IChat _chat;

        [Inject]
        private IDialogueManager _basedDialogueManager;

        [Inject]
        private ICharacterManager _characterManager;

        private ICharacter _prevSpeaker;
        private ICharacter _prevLastSpeaker;
        private IChat _prevChat;

        public Command Supply(IChat chat, ICharacter newSpeaker)
        {
            _chat = chat;
            NewSpeaker = newSpeaker;
            return this;
        }

        protected override UniTask<bool> ExecuteInternal()
        {
            if (NewSpeaker == null)
            {
                return UniTask.FromResult(false);
            }

            if (!_basedDialogueManager.IsDifferentSpeakerThanCurrent(NewSpeaker))
            {
                return UniTask.FromResult(false);
            }

            _prevSpeaker = _basedDialogueManager.CurrentSpeaker;
            _prevChat = _basedDialogueManager.GetLastUsedChatPlace();
            _prevLastSpeaker = _basedDialogueManager.LastSpeaker;
            _basedDialogueManager.LastSpeaker = _basedDialogueManager.CurrentSpeaker;
            _basedDialogueManager.CurrentSpeaker = NewSpeaker;
            _chat.PushSpeaker(NewSpeaker);
            _basedDialogueManager.SpeakerChanged?.Invoke(NewSpeaker);

            return UniTask.FromResult(true);
        }

        protected override void UndoInternal()
        {
            // _prevChat is set only once execution passes both checks; while it is null, undo does
            // nothing.
            if (_prevChat == null)
            {
                return;
            }

            _basedDialogueManager.LastSpeaker = _prevLastSpeaker;
            if (_prevSpeaker == null)
            {
                _characterManager.ExitCharacter(NewSpeaker);
                return;
            }

            _basedDialogueManager.CurrentSpeaker = _prevSpeaker;
            _prevChat.PushSpeaker(_prevSpeaker);
        }
    }
}
