/*
 * A command whose Supply stores the character to enter in the public ActorToEnter field and
 * returns the command for chaining. The character manager comes from injection.
 */
using Commands;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Dialogue
{
    /// <summary>
    /// Force character to enter by name
    /// </summary>
    public class EnterCharacterCommand : Command
    {
        public ICharacter ActorToEnter;

        [Inject]
        private ICharacterManager _characterManager;

        public Command Supply(ICharacter actor)
        {
            ActorToEnter = actor;
            return this;
        }
    }
}
