using Architecture;
using CharacterManagement;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    /// <summary>
    /// Adds text markup by sentence type and speaker: italics for thoughts, then square brackets
    /// for the narrator, then a color tag from the character library unless the color is white. For
    /// a narrator thought "Hi" this gives [&lt;i&gt;Hi&lt;/i&gt;] before any color. With
    /// cleanPreviousDecorations it works on a fresh initial copy, so markup doesn't pile up across
    /// calls. Otherwise it edits the passed sentence itself.
    /// </summary>
    public class StockSentenceDecoratorMono : SentenceDecoratorBaseMono
    {
        [SerializeField] bool cleanPreviousDecorations = true;
        private DialogueSentence _dialogueSentence;
        private ICharacterManager _characterManager;

        [Inject]
        public void Construct(ICharacterManager characterManager) => _characterManager = characterManager;

        public override void SetSentenceAndDecorate(DialogueSentence sentence)
        {
            this.Sentence = sentence;
            if (cleanPreviousDecorations)
            {
                this.Sentence = sentence.GetInitialCopiedObject();
            }
            
            if (this.Sentence is ThoughtsDialogueSentence)
            {
                this.Sentence.SetModifiedText($"<i>{this.Sentence.GetModifiedText()}</i>");
            }

            
            if (this.Sentence.GetSource()?.GetName() == "Narrator")
            {
                this.Sentence.SetModifiedText($"[{this.Sentence.GetModifiedText()}]");
            }

            var colorFromCharacter = this._characterManager.GetCharacterLibrary().GetColorFromCharacter(this.Sentence.GetSource());
            var htmlHexColorString = colorFromCharacter.AsHTMLHEXColorString();

            // Exact, case-sensitive comparison: only this exact white string skips the color tag.
            if (!htmlHexColorString.Equals("#FFFFFFFF"))
            {
                this.Sentence.SetModifiedText(this.Sentence.GetModifiedText().WrapInColorTag(htmlHexColorString));
            }
        }

        /// <summary>
        /// Left empty: character-based decoration happens in SetSentenceAndDecorate from the
        /// sentence's own source.
        /// </summary>
        public override void DecorateByCharacter(ICharacter character)
        {
        }
    }
}
