namespace CharacterManagement
{
    public interface ICharacterManager
    {
        /// <summary>
        /// True when the whole text is a defined character's id, name or alias, in any case.
        /// </summary>
        bool IsCharacterDefinedInGameByIdOrNameOrAlias(string text, out ICharacter character);

        /// <summary>
        /// Null when no defined character matches.
        /// </summary>
        ICharacter GetCharacterDefinedInGameByIdOrNameOrAlias(string text);

        /// <summary>
        /// The name to show; empty for none.
        /// </summary>
        string GetPresentableName(ICharacter character);

        CharacterLibrary GetCharacterLibrary();

        /// <summary>
        /// The character leaves the dialogue: when it is the current speaker, there is none
        /// after it and the last used chat hides its speaker.
        /// </summary>
        void ExitCharacter(ICharacter character);
    }
}
