/*
 * Command that hides the sentence and/or the speaker on the dialogue manager's last used chat
 * place. The chat given to Supply is stored but not used by execution. Undo does nothing.
 */
using CharacterManagement;
using Commands;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Dialogue
{
    public class ClearChatAndSpeakerCommand : Command
    {
        private IChat _chat;
        [Inject] private IDialogueManager _basedDialogueManager;
        [Inject] private ICharacterManager _characterManager;
        
        private ICharacter _prevSpeaker;
        private IChat _prevChat;
        
        private bool _clearChat;
        private bool _clearSpeaker;
        
        public Command Supply(IChat chat, bool clearChat = true, bool clearSpeaker = true)
        {
            this._chat = chat;
            this._clearChat = clearChat;
            this._clearSpeaker = clearSpeaker;
            return this;
        }

        protected override UniTask<bool> ExecuteInternal()
        {
            // Resolved through GetLastUsedChatPlace, which may fall back to the default-named
            // place. A null result makes the command a no-op that still reports success.
            this._prevChat = this._basedDialogueManager.GetLastUsedChatPlace();
            if (_prevChat!=null)
            {
                if (this._clearChat) this._prevChat.HideSentence();
                if (this._clearSpeaker) this._prevChat.HideSpeaker();
            }

            return UniTask.FromResult(true);
        }

        protected override void UndoInternal()
        {
        }
    }
}
