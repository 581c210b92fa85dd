using System.Collections.Generic;
using UnityEngine;

namespace CharacterManagement
{
    [CreateAssetMenu(menuName = "SO/Library/CharacterLibrary", fileName = "CharacterLibrary")]
    public class CharacterLibrary : ScriptableObject
    {
        public List<CharacterDefinition> characters;

        /// <summary>
        /// White for none, a custom character or one not in the library.
        /// </summary>
        public Color GetColorFromCharacter(ICharacter character) =>
            character is CharacterDefinition definition && this.characters.Contains(definition) ? definition.Color : Color.white;
    }
}
