/*
 * Base for chat places, the views that show sentences and speakers. On Awake it takes its
 * ViewMono, optionally registers itself with the dialogue manager and clears the existing content
 * children. OnDestroy unregisters it. Subclasses decide how sentences and speakers are shown and
 * keep the last original sentence and speaker in the protected fields.
 */
using Architecture;
using CharacterManagement;
using Cysharp.Threading.Tasks;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    [RequireComponent(typeof(ViewMono))]
	public abstract class ChatBaseUI : MonoBehaviour, IChat
	{
		[SerializeField] protected ViewMono _viewMono;
		[SerializeField] protected GameObject                   content;
		[SerializeField] private                    string     chatPlaceName;
		[SerializeField] private                    bool       addChatPlaceOnAwake;
		/// <summary>
		/// Read by subclasses: ScrolledChatUI trims visible lines to messageLimit and trims its
		/// history once it passes messageMemoryLimit.
		/// </summary>
		[SerializeField] protected                  int        messageLimit       = 1, messageMemoryLimit = 50;
		[SerializeField] protected SentenceDecoratorBaseMono sentenceDecoratorMono;
		[SerializeField] protected ChatDecoratorBaseMono     chatDecoratorMono;
		[Inject]         protected ICharacterManager         CharacterManager;
		[Inject]         private   IDialogueManager _dialogueManager;
		
		/// <summary>
		/// Holds an undecorated copy of the last pushed sentence, which GetOriginalSentence
		/// returns.
		/// </summary>
		protected DialogueSentence LastOriginalDialogueSentence;
		protected ICharacter      LastSpeaker;
		
		public    abstract UniTask                       PushSentenceAsync(DialogueSentence dialogueSentence, System.Action finishedWriting = null, System.Action finishedWritingTimer = null);
		public    abstract DialogueSentence              GetOriginalSentence();
		public    abstract void                          HideSentence();
		public    abstract void                          PushSpeaker(ICharacter character);
		public abstract void                          HideSpeaker();
		public abstract ICharacter                          GetSpeaker();

		protected virtual void Awake()
		{
			// Replaces the serialized reference with the component on the same object, which
			// RequireComponent guarantees exists.
			_viewMono = GetComponent<ViewMono>();
			// Only logs. Setup continues, and a name lookup in the dialogue manager won't find
			// this place.
			if (string.IsNullOrEmpty(chatPlaceName)) Debug.LogError("Chat place name is null", this);
			
			if (addChatPlaceOnAwake) _dialogueManager.AddActiveChatPlace(this);
			ClearItems();
		}

		private void OnDestroy()
		{
			// Unregisters even if addChatPlaceOnAwake was false. Removing an unregistered place
			// just leaves the list unchanged.
			_dialogueManager.RemoveActiveChatPlace(this);
		}

		public string GetActiveChatPlaceName() => chatPlaceName;

		public void ClearItems()
		{
			// Skipped when no content object is assigned.
			if (content != null) content.transform.DestroyChildren();
		}
	}
}
