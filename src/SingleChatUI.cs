/*
 * Chat place with one name view and one sentence view that open and close. Each push replaces the
 * shown text, and Awake starts both views closed. A sentence is decorated with the last speaker
 * before it is typed. PushSpeaker updates the name text and view, or closes the name view for a
 * null speaker.
 */
using Architecture;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using TMPro;
using UnityEngine;

namespace Dialogue
{
	public class SingleChatUI : ChatBaseUI
	{
		#region Fields
		[SerializeField] private ViewMono         nameView;
		[SerializeField] private TextMeshProUGUI  nameTMP;
		[Space]
		[SerializeField] private ViewMono        sentenceView;
		[SerializeField] private TextMeshProUGUI sentenceTMP;
		[SerializeField] private TextWriterMono  textWriterMono;
		#endregion

		#region Methods

		protected override void Awake()
		{
			base.Awake();
			this.nameView.CloseAsync().Forget();
			this.sentenceView.CloseAsync().Forget();
		}

		public override async UniTask PushSentenceAsync(DialogueSentence dialogueSentence, System.Action finishedWriting, System.Action finishedWritingTimer)
		{
			// Empty initial text skips the push, and the previous original sentence is kept.
			if (string.IsNullOrEmpty(dialogueSentence.GetInitialText())) return;
			// Keeps an undecorated copy for GetOriginalSentence before decorators change the
			// sentence.
			this.LastOriginalDialogueSentence = dialogueSentence.GetInitialCopiedObject();
			if (sentenceDecoratorMono != null)
			{
				this.sentenceDecoratorMono.SetSentenceAndDecorate(dialogueSentence);
				this.sentenceDecoratorMono.DecorateByCharacter(LastSpeaker);
				dialogueSentence = this.sentenceDecoratorMono.Sentence;
			}
			
			if (this.chatDecoratorMono != null)
			{
				this.chatDecoratorMono.Decorate(dialogueSentence);
			}
			
			// Opening isn't awaited, so typing starts while the view animates. Both callbacks go
			// to TypeAsync.
			this.sentenceView.OpenAsync().Forget();
			await this.textWriterMono.TypeAsync(dialogueSentence.ToString(), false, finishedWriting, finishedWritingTimer, this.GetCancellationTokenOnDestroy());
			
		}

		public override DialogueSentence GetOriginalSentence() => LastOriginalDialogueSentence;
        
		public override void             HideSentence()
		{
            this.sentenceView.CloseAsync().Forget();
		}

		public override void             PushSpeaker(ICharacter newSpeaker)
		{
			// A null speaker only closes the name view; LastSpeaker keeps its previous value.
			if (newSpeaker == null)
			{
				this.nameView.CloseAsync().Forget();
				return;
			}

            this.LastSpeaker = newSpeaker;
            
			// The name comes from the character manager rather than straight from the character.
			this.nameTMP.SetText(CharacterManager.GetPresentableName(newSpeaker));
			this.nameView.OpenAsync().Forget();
			if (this.chatDecoratorMono != null)
			{
				this.chatDecoratorMono.Decorate(newSpeaker);
			}
		}
		public override void             HideSpeaker()
		{
			this.nameView.CloseAsync().Forget();
		}
		public override ICharacter       GetSpeaker() => this.LastSpeaker;
		#endregion
	}
}
