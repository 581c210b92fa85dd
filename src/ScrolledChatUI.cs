/*
 * Chat place that adds each sentence as a new line object in a scroll view. A push trims old lines
 * to messageLimit, decorates the sentence, and builds a hidden line from the prefab. After the
 * line is typed, the push moves it to the end of content, opens it, scrolls and trims the history.
 * The speaker is stored only for sentence decoration. Scrolling waits one frame and also runs
 * whenever the view opens.
 */
using Architecture;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;

namespace Dialogue
{
	public class ScrolledChatUI : ChatBaseUI
	{
		#region Fields
		[SerializeField] private GameObject       chatDialogueLinePrefab;
		[SerializeField] private ScrollRect       scrollRect;
		private                  VerticalLayoutGroup _scrollVlg;
		private                  ChatScrolledSentenceLineMono QueuedLine;
		[Zenject.Inject]         private ICharacterManager      _characterManager;
		#endregion

		#region Methods
		protected override void Awake()
		{
			base.Awake();
			// content needs a VerticalLayoutGroup; its reverseArrangement decides which end
			// ScrollEndAsync scrolls to.
			_scrollVlg = content.GetComponent<VerticalLayoutGroup>();
		}

		protected virtual void OnEnable()
		{
			// Subscribed in OnEnable and removed in OnDisable, so a disabled chat doesn't react to
			// view changes.
			_viewMono.StateChanged += ViewStateChanged;
		}

		private void ViewStateChanged(ViewState? previousState, ViewState newState)
		{
			if (newState == ViewState.Opened) ScrollEndAsync().Forget();
		}

		protected virtual void OnDisable()
		{
			_viewMono.StateChanged -= ViewStateChanged;
		}

		public override async UniTask           PushSentenceAsync(DialogueSentence dialogueSentence, System.Action finishedWriting = null, System.Action finishedWritingTimer = null)
		{
			// Sentences with empty initial text are dropped, and no original copy is kept.
			if (string.IsNullOrEmpty(dialogueSentence.GetInitialText())) return;
			this.LastOriginalDialogueSentence = dialogueSentence.GetInitialCopiedObject();
			// Makes room before the new line. Destroyed children stay until the end of the frame,
			// so the removal loop's indexes stay valid.
			this.RemoveMessageExcess();
			if (this.sentenceDecoratorMono != null)
			{
				this.sentenceDecoratorMono.SetSentenceAndDecorate(dialogueSentence);
				this.sentenceDecoratorMono.DecorateByCharacter(this.LastSpeaker);
				// Continues with the decorator's sentence, which can be a decorated copy rather
				// than the one passed in.
				dialogueSentence = this.sentenceDecoratorMono.Sentence;
			}
			
			if (this.chatDecoratorMono != null)
			{
				this.chatDecoratorMono.Decorate(dialogueSentence);
			}

			// A pending line is reused; otherwise a hidden one is built from the prefab.
			if (this.QueuedLine == null) this.CreateQueuedLine();
			
			await this.QueuedLine.TypeDialogueAsync(dialogueSentence);
			this.SetQueuedLineVisible();
			// Cleared so the next push builds a fresh line.
			this.QueuedLine = null;
			
			// Not awaited: the scroll runs on the next Update.
			ScrollEndAsync();
			this.RemoveMessageMemoryExcess();
		}

		public override DialogueSentence GetOriginalSentence()
		{
			return this.LastOriginalDialogueSentence;
		}
		/// <summary>
		/// Lines stay in the history, so there is nothing to hide.
		/// </summary>
		public override void                    HideSentence() { }

		private ChatScrolledSentenceLineMono CreateQueuedLine()
		{
			// A prefab that is active in the hierarchy is moved into content and reused rather
			// than cloned.
			this.QueuedLine                = InstantiateGameObjectToChat(this.chatDialogueLinePrefab).GetComponent<ChatScrolledSentenceLineMono>();
			// The line isn't injected, so it receives the character manager here.
			this.QueuedLine._characterManager = this._characterManager;
			// Kept closed while it types, then opened by SetQueuedLineVisible.
			this.QueuedLine.GetComponent<ViewMono>().CloseInstantly();
			return this.QueuedLine;
		}

		public override void                    PushSpeaker(ICharacter character)
		{
			// A null speaker is ignored, and the previous one stays in use for decoration.
			if (character == null) return;
			this.LastSpeaker = character;
		}

		public override void HideSpeaker() { }

		public override ICharacter GetSpeaker() =>
			this.LastSpeaker;

		private void                            SetQueuedLineVisible()
		{
			// Bails out when IsNull reports the line or this transform as gone, for example after
			// destruction during typing.
			if (this.QueuedLine.IsNull() || this.transform.IsNull()) return;
			this.QueuedLine.transform.SetParent(this.content.transform);
			// An index equal to childCount places the line last.
			this.QueuedLine.transform.SetSiblingIndex(content.transform.childCount);
			this.QueuedLine.GetComponent<ViewMono>().OpenAsync().Forget();
		}

		protected GameObject InstantiateGameObjectToChat(GameObject customGO)
		{
			GameObject newGameObject;
			if (!customGO.activeInHierarchy)
			{
				newGameObject = Instantiate(customGO, content.transform);
			}
			else
			{
				newGameObject = customGO;
				customGO.transform.SetParent(content.transform);
			}

			return newGameObject;
		}

		private async UniTask ScrollEndAsync()
		{
			// Waits one Update so the scroll is applied a frame later; destroying the chat cancels
			// the wait.
			await UniTask.Yield(PlayerLoopTiming.Update,this.GetCancellationTokenOnDestroy());
			if (this.IsNull()) return;
			if (_scrollVlg.reverseArrangement) scrollRect.ScrollToTop();
			else scrollRect.ScrollToBottom();
		}
		#endregion

		#region Utility

		private void RemoveMessageExcess()
		{
			// Worked example: messageLimit 1 with 3 existing children gives 3 - 1 + 1 = 3
			// removals, so only the new line will remain. With no children the count is 0 and
			// nothing is removed.
			int initRemoveCount = content.transform.childCount - messageLimit + 1;
			for (int i = 0; i < initRemoveCount; i++)
			{
				Destroy(content.transform.GetChild(i).gameObject);
			}
		}

		protected void RemoveMessageMemoryExcess()
		{
			if (content.transform.childCount > messageMemoryLimit)
			{
				// Once the count exceeds messageMemoryLimit, the 5 oldest lines are removed. For
				// example, with a limit of 50, 51 children drop to 46 at the end of the frame.
				for (int i = 0; i < 5; i++)
				{
                    Destroy(content.transform.GetChild(i).gameObject);
                }

                ScrollEndAsync();
            }
		}
		#endregion
	}
}
