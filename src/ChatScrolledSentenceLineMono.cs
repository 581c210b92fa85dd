/*
 * One line inside a scrolled chat. It decorates the view for the sentence and its source, writes
 * the speaker's name and opens its view at once. It then types the text when active, or sets it
 * directly when not.
 */
using Architecture;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Dialogue
{
    public class ChatScrolledSentenceLineMono : SentenceLineBaseMono
    {
        [SerializeField] private ViewMono                _viewMono;
        [SerializeField] protected ChatDecoratorBaseMono chatDecoratorMono;
        [SerializeField] private TextMeshProUGUI           nameTMP;
        /// <summary>
        /// Not injected: ScrolledChatUI assigns it when it creates the line, and it must be set
        /// before TypeDialogueAsync.
        /// </summary>
        public ICharacterManager _characterManager;

        public override async UniTask TypeDialogueAsync(DialogueSentence dialogueLineSentence)
        {
            this.Sentence = dialogueLineSentence;
            
            if (this.chatDecoratorMono != null)
            {
                this.chatDecoratorMono.Decorate(dialogueLineSentence);
                this.chatDecoratorMono.Decorate(dialogueLineSentence.GetSource());
            }

            this.nameTMP.SetText(this._characterManager.GetPresentableName(dialogueLineSentence.GetSource()));
#pragma warning disable CS4014
            this._viewMono.OpenInstantly();
#pragma warning restore CS4014
            // Typing needs an active object. An inactive line gets its text set directly from
            // GetModifiedText, while the typed path uses ToString.
            if (this.gameObject.activeInHierarchy)
                await this.textWriterMono.TypeAsync(dialogueLineSentence.ToString(), false, null, null, this.GetCancellationTokenOnDestroy());
            else this.sentenceTMP.SetText(dialogueLineSentence.GetModifiedText());
        }
    }
}
