/*
 * Handles a line that only names the next speaker. That is either a character the character
 * manager finds by id, name or alias, or a line of the form "CUSTOM: name". It switches the last
 * used chat place to that speaker when the speaker differs, then continues at once, so no text is
 * shown for the line. It is registered ahead of InstructionLineWare and DialogueSentenceLineWare,
 * so a name line is taken here first.
 */
using CharacterManagement;
using Commands;

namespace Dialogue
{
    public class CharacterLineKeywordLineWare : BaseLineWare
    {
        private readonly ICharacterManager _characterManager;
        private readonly CommandManager _commandManager;
        private ICharacter newSpeaker;

        public CharacterLineKeywordLineWare(
            InkBasedDialogueManager basedDialogueManager,
            CommandManager commandManager,
            ICharacterManager characterManager) : base(basedDialogueManager)
        {
            _commandManager = commandManager;
            _characterManager = characterManager;
        }

        /// <summary>
        /// Runs the full speaker lookup and throws the result away; Execute repeats it.
        /// </summary>
        public override bool IsThisWare()
        {
            return !string.IsNullOrEmpty(BasedDialogueManager.CurrentLine) &&
                   IsCharacterKeywordLine(BasedDialogueManager.CurrentLine, out _);
        }

        protected override void OnLineInitInternal()
        {
        }

        public override void Execute()
        {
            if (IsCharacterKeywordLine(BasedDialogueManager.CurrentLine, out var speaker))
            {
                newSpeaker = speaker;

                // Issues the speaker change only when the speaker differs, so a repeated name line
                // adds no command.
                if (BasedDialogueManager.IsDifferentSpeakerThanCurrent(newSpeaker))
                    Command.Create<SpeakerChangeCommand>()
                        .Supply(BasedDialogueManager.GetLastUsedChatPlace(), newSpeaker)
                        .Execute(true);

                // The line carries no text of its own, so the next line is fetched straight away.
                BasedDialogueManager.ContinueImmediate();
                Consumed = true;
            }
        }

        private bool IsCharacterKeywordLine(string currentLine, out ICharacter outCharacter)
        {
            outCharacter = null;

            // Defined characters are tried before the CUSTOM form, so a known id, name or alias
            // wins over it.
            if (_characterManager.IsCharacterDefinedInGameByIdOrNameOrAlias(currentLine, out var character))
            {
                outCharacter = character;
                return true;
            }

            if (IsCustomCharOnFirstWord(currentLine, out var customName))
            {
                outCharacter = new CustomCharacterInstance(customName);
                return true;
            }

            return false;
        }

        /// <summary>
        /// The prefix check ignores case, and the name is the second ':' segment, trimmed. Example:
        /// "custom: Ada" gives "Ada", "Custom:A:B" gives "A", and "CUSTOM" with no colon gives
        /// false.
        /// </summary>
        private bool IsCustomCharOnFirstWord(string line, out string characterNamePart)
        {
            characterNamePart = null;
            if (string.IsNullOrEmpty(line)) return false;

            if (!line.ToUpperInvariant().StartsWith("CUSTOM"))
            {
                characterNamePart = null;
                return false;
            }

            var parts = line.Split(':');
            if (parts.Length < 2) return false;

            characterNamePart = parts[1].Trim();

            return true;
        }
    }
}
