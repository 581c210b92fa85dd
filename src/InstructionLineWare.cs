/*
 * Handles lines starting with ">>>" as instructions. It passes the rest of the line to the
 * instruction coordinator, then continues at once, since the line has no text to show.
 */
using UnityEngine;

namespace Dialogue
{
    public class InstructionLineWare : BaseLineWare
    {
        public InstructionLineWare(InkBasedDialogueManager basedDialogueManager) : base(basedDialogueManager)
        {
        }

        public override bool IsThisWare()
        {
            return !string.IsNullOrEmpty(BasedDialogueManager.CurrentLine) &&
                   BasedDialogueManager.CurrentLine.StartsWith(">>>");
        }

        public override void Execute()
        {
            // Replace removes every ">>>" in the line, not only the leading one: ">>> BG: forest"
            // becomes "BG: forest".
            var rawInstruction = BasedDialogueManager.CurrentLine.Replace(">>>", "").Trim();
            if (Debug.isDebugBuild) Debug.Log("instruction is: " + rawInstruction);
            BasedDialogueManager.InstructionWareCoordinator.ExecuteByTag(rawInstruction);
            BasedDialogueManager.ContinueImmediate();
            Consumed = true;
        }
    }
}
