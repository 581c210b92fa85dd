/*
 * An undoable command that shows a new sentence. Supply stores the chat, the sentence and two
 * optional callbacks. ExecuteInternal records the manager's current sentence and last-used chat,
 * sets the new sentence, waits for the chat to push it, then raises CurrentDialogueChanged. Undo
 * restores the recorded sentence on the recorded chat and raises the same event with it.
 */
using System;
using Architecture;
using Commands;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Dialogue
{
    public class DialogueChangedCommand : Command
    {
        [Inject]
        private IDialogueManager _basedDialogueManager;

        private DialogueSentence _prevDialogueSentence;
        private IChat _prevChat;
        private DialogueSentence _newDialogueSentence;
        private IChat _chat;
        private Action _onFinishedWriting;
        private Action _onFinishedWritingTimer;

        public Command Supply(IChat chat, DialogueSentence newDialogueSentence,
            Action onFinishedWriting = null, Action onFinishedWritingTimer = null
        )
        {
            _onFinishedWriting = onFinishedWriting;
            _onFinishedWritingTimer = onFinishedWritingTimer;
            _chat = chat;
            _newDialogueSentence = newDialogueSentence;
            return this;
        }

        protected override async UniTask<bool> ExecuteInternal()
        {
            // Captured before the sentence is replaced, because UndoInternal restores exactly
            // these values.
            _prevDialogueSentence = _basedDialogueManager.CurrentDialogueSentence;
            _prevChat = _basedDialogueManager.GetLastUsedChatPlace();
            _basedDialogueManager.CurrentDialogueSentence = _newDialogueSentence;
            await _chat.PushSentenceAsync(_newDialogueSentence, _onFinishedWriting, _onFinishedWritingTimer);
            _basedDialogueManager.CurrentDialogueChanged?.Invoke(_newDialogueSentence);

            return true;
        }

        protected override void UndoInternal()
        {
            // With no recorded sentence or chat there is nothing to restore, so undo leaves the
            // state as it is.
            if (_prevDialogueSentence == null || _prevChat == null)
            {
                return;
            }

            _basedDialogueManager.CurrentDialogueSentence = _prevDialogueSentence;
            // Not awaited, and the writing callbacks are not passed again on undo.
            _prevChat.PushSentenceAsync(_prevDialogueSentence);

            _basedDialogueManager.CurrentDialogueChanged?.Invoke(_prevDialogueSentence);
        }
    }
}
