/*
 * Handles the point where the story offers choices and no line text is in hand. It raises
 * ChoicePresent and marks the line consumed without continuing the story.
 */
namespace Dialogue
{
    public class ChoiceLineWare : BaseLineWare
    {
        public ChoiceLineWare(InkBasedDialogueManager basedDialogueManager) : base(basedDialogueManager)
        {
        }

        public override void Execute()
        {
            BasedDialogueManager.ChoicePresent?.Invoke();
            Consumed = true;
        }

        public override bool IsThisWare()
        {
            return BasedDialogueManager.IsChoiceAvailable() && string.IsNullOrEmpty(BasedDialogueManager.CurrentLine);
        }
    }
}
