using CharacterManagement;

namespace Dialogue
{
    // internal flow sentence is splitted so the variation of sentence can occur easily. this type of sentence's main text can be modified (the modified text form only be used in the UI)

    public class DialogueSentence
    {
        /// <summary>
        /// The speaker and raw text are fixed at creation. Only the displayed text can be replaced
        /// later.
        /// </summary>
        protected readonly ICharacter InitialCharacterSource;
        protected readonly string InitialDialogueText;
        protected string ModifiedDialogueText;

        public DialogueSentence(string initialDialogueTextLine, ICharacter initialSpeakerSource)
        {
            InitialDialogueText = initialDialogueTextLine;
            InitialCharacterSource = initialSpeakerSource;
        }

        public ICharacter GetSource()
        {
            return InitialCharacterSource;
        }

        public virtual string GetInitialText()
        {
            return InitialDialogueText;
        }

        public void SetModifiedText(string modifiedText)
        {
            ModifiedDialogueText = modifiedText;
        }

        /// <summary>
        /// The first read without an override copies the initial text into the modified slot, so
        /// later reads return the same string.
        /// </summary>
        public string GetModifiedText()
        {
            if (ModifiedDialogueText == null) ModifiedDialogueText = InitialDialogueText; //unmodified by default

            return ModifiedDialogueText;
        }

        public override string ToString()
        {
            return GetModifiedText();
        }

        /// <summary>
        /// Builds a fresh sentence from the original text and speaker and drops any modified text.
        /// Subclasses override this to keep their own type.
        /// </summary>
        public virtual DialogueSentence GetInitialCopiedObject()
        {
            return new DialogueSentence(InitialDialogueText, InitialCharacterSource);
        }
    }
}
