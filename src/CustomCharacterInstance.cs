namespace CharacterManagement
{
    /// <summary>
    /// A character made up by the story on the spot, such as "Custom: Stranger".
    /// </summary>
    public class CustomCharacterInstance : ICharacter
    {
        private readonly string _name;

        public CustomCharacterInstance(string name) => this._name = name;

        public string GetID() => this._name;
        public string GetName() => this._name;
    }
}
