/*
 * Treats a line starting with CLICK, WAITFORCLICK or EMPTYCLICK, in any case, as a click event. It
 * clears both chat text and speaker on the last used chat place and calls no continue method.
 */
using Commands;

namespace Dialogue
{
    public class ClickEventLineWare : BaseLineWare
    {
        private IChat _chat;

        public ClickEventLineWare(InkBasedDialogueManager basedDialogueManager) : base(basedDialogueManager)
        {
        }

        public override void Execute()
        {
            Command.Create<ClearChatAndSpeakerCommand>()
                .Supply(BasedDialogueManager.GetLastUsedChatPlace(), true, true)
                .Execute(true);
            Consumed = true;
        }

        public override bool IsThisWare()
        {
            return IsClickEvent(BasedDialogueManager.CurrentLine);
        }

        private bool IsClickEvent(string line)
        {
            if (string.IsNullOrEmpty(line)) return false;

            // The text is uppercased first, so "click" and "Click" match too.
            line = line.ToUpperInvariant();

            return line.StartsWith("CLICK") || line.StartsWith("WAITFORCLICK") || line.StartsWith("EMPTYCLICK");
        }
    }
}
