/*
 * While on, each tick advances the dialogue on a new frame. It switches itself off as soon as a
 * choice is available, so a choice is not skipped past.
 */
using Architecture;
using Cysharp.Threading.Tasks;

namespace Dialogue
{
    public class SkipModeDmPassive : DMPassiveBase
    {
        public SkipModeDmPassive(BaseDialogueManager dialogueManager) : base(dialogueManager)
        {
        }

        public override void Tick()
        {
            if (State.Value)
            {
                if (DialogueManager.IsChoiceAvailable())
                {
                    State.Value = false;
                    return;
                }

                DialogueManager.ContinueOnNewFrame();
            }
        }
    }
}
