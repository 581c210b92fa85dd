/*
 * Skips lines beginning with "pass", in any case. The story goes on at the next frame, not at
 * once, and the line is marked consumed.
 */
namespace Dialogue
{
    public class PassLineWare : BaseLineWare
    {
        public PassLineWare(InkBasedDialogueManager basedDialogueManager) : base(basedDialogueManager)
        {
        }

        public override void Execute()
        {
            BasedDialogueManager.ContinueOnNewFrame();
            Consumed = true;
        }

        public override bool IsThisWare() { return IsPassEvent(BasedDialogueManager.CurrentLine);}

        private bool IsPassEvent(string line)
        {
            // Lowercasing makes "PASS" and "Pass" match.
            return !string.IsNullOrEmpty(line) && line.ToLowerInvariant().StartsWith("pass");
        }
    }
}
