/*
 * A command whose Supply stores a target character and an emotion name, then returns the command
 * so calls can be chained. The character manager comes from injection.
 */
using Commands;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using Zenject;

namespace Dialogue
{
    /// <summary>
    /// Changes target character emotional status and emotion
    /// </summary>
    public class EmotionChangeCommand : Command
    {
        [Inject]
        private ICharacterManager _characterManager;

        private ICharacter _character;
        private string _emotion;

        public Command Supply(ICharacter character, string emotion)
        {
            _character = character;
            _emotion = emotion;
            return this;
        }
    }
}
