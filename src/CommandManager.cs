using System.Collections.Generic;
using Zenject;

namespace Commands
{
    /// <summary>
    /// Makes commands and keeps the ones run for history, so the newest can be undone.
    /// </summary>
    public class CommandManager
    {
        private readonly Stack<Command> _history = new Stack<Command>();
        private DiContainer _container;

        [Inject]
        public void Construct(DiContainer container)
        {
            this._container = container;
            Command.Manager = this;
        }

        public T Create<T>() where T : Command
        {
            var command = this._container.Instantiate<T>();
            command.CommandManager = this;
            return command;
        }

        public void Undo()
        {
            if (this._history.Count > 0) this._history.Pop().Undo();
        }

        internal void Keep(Command command) => this._history.Push(command);
    }
}
