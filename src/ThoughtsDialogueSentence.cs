/*
 * A sentence marked as inner thought, built by DialogueSentenceLineWare for lines starting with
 * "^".
 */
using CharacterManagement;

namespace Dialogue
{
    public class ThoughtsDialogueSentence : DialogueSentence
    {
        public ThoughtsDialogueSentence(string initialDialogueTextLine, ICharacter initialSpeakerSource) : base(
            initialDialogueTextLine, initialSpeakerSource)
        {
        }

        /// <summary>
        /// Keeps the thoughts type when copied, where the base copy would give a plain
        /// DialogueSentence.
        /// </summary>
        public override DialogueSentence GetInitialCopiedObject()
        {
            return new ThoughtsDialogueSentence(InitialDialogueText, InitialCharacterSource);
        }
    }
}
