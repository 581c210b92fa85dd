/*
 * Base for dialogue-manager passives. Each holds an observable on/off State that starts false, and
 * Tick acts on it in subclasses. Switch inverts it, which notifies State's subscribers.
 */
using Cysharp.Threading.Tasks;

namespace Dialogue
{
    public abstract class DMPassiveBase
    {
        public AsyncReactiveProperty<bool> State;
        protected readonly BaseDialogueManager DialogueManager;

        public DMPassiveBase(BaseDialogueManager dialogueManager)
        {
            this.State = new AsyncReactiveProperty<bool>(false);
            DialogueManager = dialogueManager;
        }

        public abstract void Tick();

        public void Switch()
        {
            State.Value = !State.Value;
        }
    }
}
