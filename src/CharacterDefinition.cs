using System;
using System.Collections.Generic;
using UnityEngine;

namespace CharacterManagement
{
    /// <summary>
    /// A character defined in the game, kept in the character library.
    /// </summary>
    [Serializable]
    public class CharacterDefinition : ICharacter
    {
        public string       Id;
        public string       Name;
        public List<string> Aliases = new List<string>();
        public Color        Color = Color.white;

        public string GetID() => this.Id;
        public string GetName() => this.Name;
    }
}
