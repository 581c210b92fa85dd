/*
 * While switched on, each tick advances the dialogue on a new frame, but only for a line whose
 * middlewares include a click-event line ware.
 */
using Architecture;
using Cysharp.Threading.Tasks;

namespace Dialogue
{
    public class AutoModeDmPassive : DMPassiveBase
    {
        public AutoModeDmPassive(BaseDialogueManager dialogueManager) : base(dialogueManager)
        {
        }

        public override void Tick()
        {
            if (!State)
            {
                return;
            }

            if (!DialogueManager.ThisLineMiddlewares.ContainsType<ClickEventLineWare>())
            {
                return;
            }

            DialogueManager.ContinueOnNewFrame();
        }
    }
}
