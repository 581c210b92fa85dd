/*
 * The catch-all handler, registered last, takes any line that is not empty and sends it to the
 * last used chat place as a sentence. A leading "^" makes a thoughts sentence. A leading "%" first
 * switches the speaker to the character found as "Narrator". Any other line becomes a plain
 * sentence from the current speaker. FinishedWritingTimer is handed over with the sentence, and
 * this ware calls no continue itself.
 */
using System;
using Architecture;

using CharacterManagement;
using Commands;

namespace Dialogue
{
    public class DialogueSentenceLineWare : BaseLineWare
    {
        private readonly ICharacterManager _characterManager;
        private readonly CommandManager _commandManager;

        public DialogueSentenceLineWare(
            InkBasedDialogueManager basedDialogueManager,
            CommandManager commandManager,
            ICharacterManager characterManager) :
            base(basedDialogueManager)
        {
            _commandManager = commandManager;
            _characterManager = characterManager;
        }

        public override bool IsThisWare()
        {
            return !string.IsNullOrEmpty(BasedDialogueManager.CurrentLine);
        }

        public override void Execute()
        {
            if (BasedDialogueManager.CurrentLine == null)
            {
                return;
            }

            DialogueSentence dialogueSentence;
            var processingLine = BasedDialogueManager.CurrentLine;

            if (processingLine.IsNullOrEmpty())
            {
                Command.Create<SpeakerChangeCommand>()
                    .Supply(
                    BasedDialogueManager.GetLastUsedChatPlace(), null)
                    .Execute(true);
            }

            if (processingLine.StartsWith("^"))
            {
                dialogueSentence = new ThoughtsDialogueSentence(processingLine.Substring(1), BasedDialogueManager.CurrentSpeaker);
            }
            else if (processingLine.StartsWith("%"))
            {
                // The percent sign is stripped: "%It was dark." becomes "It was dark.".
                processingLine = processingLine.Substring(1);
                var narrator = _characterManager.GetCharacterDefinedInGameByIdOrNameOrAlias("Narrator");
                Command.Create<SpeakerChangeCommand>()
                    .Supply(
                    BasedDialogueManager.GetLastUsedChatPlace(), narrator)
                    .Execute(true);
                // CurrentSpeaker is read only after the narrator switch command has run.
                dialogueSentence = new DialogueSentence(processingLine, BasedDialogueManager.CurrentSpeaker);
            }
            else
            {
                dialogueSentence = new DialogueSentence(processingLine, BasedDialogueManager.CurrentSpeaker);
            }

            Command.Create<DialogueChangedCommand>().Supply(
                BasedDialogueManager.GetLastUsedChatPlace(),
                dialogueSentence,
                null,
                FinishedWritingTimer).Execute(true);

            Consumed = true;
        }

        private void FinishedWritingTimer()
        {
            // The story continues by itself only while AutoModeDmPassive is on.
            if (BasedDialogueManager.DmPassives.IsTypeOn<AutoModeDmPassive>()) BasedDialogueManager.ContinueOnNewFrame();
        }
    }
}
