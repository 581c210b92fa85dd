using Cysharp.Threading.Tasks;

namespace Commands
{
    /// <summary>
    /// A step of the game that can be run and, once kept by the CommandManager, undone. Made
    /// through the CommandManager, so its [Inject] members are filled.
    /// </summary>
    public abstract class Command
    {
        internal static CommandManager Manager;
        internal CommandManager CommandManager;

        public static T Create<T>() where T : Command => Manager.Create<T>();

        /// <summary>
        /// Runs without the caller awaiting, so a command that completes at once has finished on
        /// return. With addToHistory, a run that gave true is kept for undo.
        /// </summary>
        public void Execute(bool addToHistory = false) => this.ExecuteAndKeepAsync(addToHistory).Forget();

        private async UniTask ExecuteAndKeepAsync(bool addToHistory)
        {
            if (await this.ExecuteInternal() && addToHistory) this.CommandManager.Keep(this);
        }

        protected virtual UniTask<bool> ExecuteInternal() => UniTask.FromResult(true);

        protected virtual void UndoInternal()
        {
        }

        internal void Undo() => this.UndoInternal();
    }
}
