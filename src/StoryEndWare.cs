namespace Dialogue
{
    /// <summary>
    /// Checked first in the ware order, so the end event fires as soon as the story has neither
    /// lines nor choices, once the last line in hand has been shown.
    /// </summary>
    public class StoryEndWare : BaseLineWare
    {
        public StoryEndWare(InkBasedDialogueManager basedDialogueManager) : base(basedDialogueManager)
        {
        }

        public override bool IsThisWare()
        {
            return BasedDialogueManager.IsStoryFinished() && string.IsNullOrEmpty(BasedDialogueManager.CurrentLine);
        }

        public override void Execute()
        {
            BasedDialogueManager.StoryEnd?.Invoke();
            Consumed = true;
        }
    }
}
