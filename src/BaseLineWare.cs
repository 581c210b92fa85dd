/*
 * Base for per-line handlers bound to the ink dialogue manager. Subclasses report through
 * IsThisWare whether they apply and do their work in Execute. OnLineInit resets Consumed before
 * calling the subclass hook, so each line starts unconsumed.
 */
namespace Dialogue
{
    public abstract class BaseLineWare
    {
        protected InkBasedDialogueManager BasedDialogueManager;
        public bool Consumed;

        public abstract bool IsThisWare();
        public abstract void Execute();

        public BaseLineWare(InkBasedDialogueManager basedDialogueManager)
        {
            BasedDialogueManager = basedDialogueManager;
        }
        
        public virtual void OnLineInit()
        {
            Consumed = false;
            OnLineInitInternal();
        }

        protected virtual void OnLineInitInternal()
        {
        }
        
        public virtual void OnWareFinished()
        {
        }

        public virtual void OnWareDispose()
        {
        }
    }
}
