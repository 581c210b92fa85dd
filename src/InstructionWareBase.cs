/*
 * Base for tag handlers: each names the parser verb type it accepts and receives the parsed verb
 * plus the raw tag in Run. The coordinator is set through SetCoordinator, not the constructor, so
 * it stays null until the ware is registered.
 */
using System;
using Commands;

namespace Dialogue
{
    public abstract class InstructionWareBase
    {
        protected readonly CommandManager CommandManager;
        protected InstructionWareCoordinator _wareCoordinator;

        public abstract Type GetVerbHandlingType();
        public abstract void Run(object typeVerb, string tag);


        public InstructionWareBase(CommandManager commandManager)
        {
            CommandManager = commandManager;
        }

        public void SetCoordinator(InstructionWareCoordinator coordinator)
        {
            _wareCoordinator = coordinator;
        }
    }
}
