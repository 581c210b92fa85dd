using Architecture;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using UnityEngine;

namespace Dialogue
{
    /// <summary>
    /// Shows the icon view only for thought sentences. Hides the name view for a speaker whose ID
    /// is "0" or whose name is "Narrator", and shows it for everyone else.
    /// </summary>
    public class StockChatDecoratorMono : ChatDecoratorBaseMono
    {
        [SerializeField] private ViewMono      dialogueTypeView;
        [SerializeField] private TMPro.TextMeshProUGUI _dialogueTypeIconTextTMP;
        [SerializeField] private ViewMono      nameView;
        
        public override void Decorate(DialogueSentence sentence)
        {
            if (sentence is ThoughtsDialogueSentence)
            {
                // The icon text is the sprite name "Thought", wrapped by StringEx into a sprite
                // tag.
                this._dialogueTypeIconTextTMP.text = StringEx.WrapInSpriteNameTag("Thought");
                this.dialogueTypeView.OpenAsync().Forget();
            }
            else
            {
                this.dialogueTypeView.CloseAsync().Forget();
            }
        }

        public override void Decorate(ICharacter speaker)
        {
            // A null speaker leaves the name view as it is.
            if (speaker == null) return;
            if (speaker.GetID() == "0" || speaker.GetName() == "Narrator") this.nameView.CloseAsync().Forget();
            else this.nameView.OpenAsync().Forget();
        }
    }
}
