/*
 * A sentence whose initial text drops its first character and is wrapped in square brackets, so
 * "#note" reads "[note]".
 */
using CharacterManagement;

namespace Dialogue
{
    public class ObsoleteDialogueSentence : DialogueSentence
    {
        public override string GetInitialText()
        {
            return "[" + InitialDialogueText.Substring(1) + "]";
        }

        public ObsoleteDialogueSentence(string initialDialogueTextLine, ICharacter initialSpeakerSource) : base(
            initialDialogueTextLine, initialSpeakerSource)
        {
        }
    }
}
