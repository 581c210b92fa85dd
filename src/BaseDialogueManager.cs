/*
 * Base driver for dialogue lines. ContinueOnNewFrame sets a flag that Tick consumes once per frame
 * to run the line loop. The loop asks the subclass for the next line, runs the line middlewares
 * and ticks the passives, and it repeats within the same frame while ContinueImmediate is called
 * during an iteration. Initialize must run before Tick, because it creates the blocker, passives,
 * middleware lists and coordinator. The class also keeps the list of registered chat places and
 * caches the last used one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Architecture;
using CharacterManagement;
using Commands;
using CommandLine;
using UnityEngine;
using Zenject;

namespace Dialogue
{
	public abstract class BaseDialogueManager : IDialogueManager, IInitializable, ITickable, System.IDisposable
	{
		public Parser                  InstructionParser;
		public string                  CurrentLine;
		public List<BaseLineWare>      AllLineMiddlewares;
		public List<BaseLineWare>      ThisLineMiddlewares;
		public InstructionWareCoordinator InstructionWareCoordinator;
		
		[Inject]
		protected IDialogueSettings _dialogueSettings;
		private   IChat             _lastUsedChatPlace;
		
		[Inject(Id = "DefaultLastUsedChatPlaceName")]
		protected string DefaultLastUsedChatPlaceName;

        [Inject(Id = "ActiveChatPlaces")]
        private List<IChat> _activeChatPlaces;
        [Inject] protected Architecture.ILogger _logger;
        [Inject] protected CommandManager                     CommandManager;
		[Inject] protected ICharacterManager                  CharacterManager;
		[Inject] protected Background.BackgroundManager       BackgroundManager;
		[Inject] protected IAudioManager                      AudioManager;
		protected          string                             _lastVisitedStoryPoint;
		
		#region Properties
		/// <summary>
		/// Any non-empty modified value makes IsBlocked true, which stops the line loop before a
		/// new line is fetched.
		/// </summary>
		public StringModVal                                 ContinueBlocker       { get; set; }
		
		public ICharacter                                 LastSpeaker           { get; set; }
		public ICharacter                                 CurrentSpeaker        { get; set; }
		public System.Action                              MiddlewaresStarted     { get; set; }
		public System.Action                              MiddlewaresFinished    { get; set; }
		public System.Action<DialogueSentence>            CurrentDialogueChanged { get; set; }
		public System.Action<ICharacter>                  SpeakerChanged        { get; set; }
		public System.Action                              StoryEnd              { get; set; }
		public System.Action                              ChoicePresent         { get; set; }
		public DialogueSentence                           CurrentDialogueSentence { get; set; }
		public DMPassivesCollection                       DmPassives            { get; internal set; }
		public abstract bool                              IsChoiceAvailable();
		public abstract bool                              IsStoryFinished();
		public abstract bool                              IsLineAvailable();
		
		public abstract void                              AssignNewLineFromLineProvider();
		
		#endregion
		
		public string GetLastVisitedStoryPoint() => _lastVisitedStoryPoint;
		
		public virtual void                               SetLastVisitedStoryPoint(string value)                                                   => _lastVisitedStoryPoint = value;
		public virtual void                               Initialize()
		{
			ContinueBlocker       = new StringModVal();

            // The passives receive this manager, and the coordinator built below shares the same
            // collection.
            DmPassives = new DMPassivesCollection()
			{
				new SkipModeDmPassive(this),
				new AutoModeDmPassive(this),
			};
			
			LastSpeaker           = null;
			CurrentSpeaker        = null;
			CurrentDialogueSentence     = null;
			AllLineMiddlewares    = new List<BaseLineWare>();
			ThisLineMiddlewares   = new List<BaseLineWare>();
			InstructionWareCoordinator = new InstructionWareCoordinator(DmPassives);
		}

		public virtual void     Dispose()                     { }

		public void Tick()
		{
			// Several ContinueOnNewFrame calls in one frame still give a single InternalTick. The
			// flag is cleared before the loop, so a request made during the loop is served on the
			// next frame.
			if (RequestFrameLoopQueue)
			{
				RequestFrameLoopQueue = false;
				this.InternalTick();
			}
		}

		protected virtual void InternalTick()
		{
			this.LineLoopIfAllowed();
		}

		protected bool RequestFrameLoopQueue;
		protected bool RequestLineLoopQueue;

		public void ContinueOnNewFrame()
		{
			RequestFrameLoopQueue = true;
		} 
		
		public void ContinueImmediate()
		{
			RequestLineLoopQueue = true;
		}

		public virtual bool IsBlocked()
		{
			return !string.IsNullOrEmpty(ContinueBlocker.GetModifiedValue());
		}
		
		protected virtual void LineLoopIfAllowed()
		{
			// Guards against endless same-frame continuation: iterations 1 to 50 run, and the 51st
			// throws and names the current line.
			int lineDepth = 0;
			do
			{
				lineDepth++;
				if (lineDepth > 50) throw new LockRecursionException($"VN Line loop queue: {CurrentLine}");

				// Cleared before the body, so only a ContinueImmediate call made during this
				// iteration causes another pass.
				this.RequestLineLoopQueue = false;
				
				// A blocked manager leaves the loop with the request already cleared, so nothing
				// resumes until a new continue request arrives.
				if (this.IsBlocked()) break;
				
				this.AssignNewLineFromLineProvider();
				
				this.StartLineMiddleware();
				
				// Passives are ticked only for a non-empty line.
				if (!string.IsNullOrEmpty(CurrentLine))	this.LoopOverHandlers();
				
			} while (this.RequestLineLoopQueue);
		}

		private void LoopOverHandlers()
		{
			// Iterates over a copy of the collection, so a passive may change the collection
			// during its Tick without breaking the loop.
			DmPassives.ToList().ForEach(e => e.Tick());
		}

		/// <summary>
		/// Compares references, so two distinct objects for the same character count as different.
		/// </summary>
		public virtual   bool             IsDifferentSpeakerThanCurrent(ICharacter checkingSpeaker)
		{
			return CurrentSpeaker != checkingSpeaker;
		}

		public virtual   void             MoveToPointInStory(string storyPoint)
		{
			// Null or empty points are ignored, and the last visited point is kept.
			if (string.IsNullOrEmpty(storyPoint)) return;
			SetLastVisitedStoryPoint(storyPoint);
		}

		public void StartLineMiddleware()
		{
			// Every middleware gets OnLineInit, including those that don't match. Matching ones
			// are recorded and executed in list order. A consumed middleware ends the loop, so
			// later middlewares don't get OnLineInit for this line.
			this.ThisLineMiddlewares.Clear();
			this.MiddlewaresStarted?.Invoke();
            foreach (var baseLineWare in this.AllLineMiddlewares)
            {
                baseLineWare.OnLineInit();
                if (!baseLineWare.IsThisWare()) continue;
                this.ThisLineMiddlewares.Add(baseLineWare);
                baseLineWare.Execute();
                if (baseLineWare.Consumed) break;
            }
            
			if (this.ThisLineMiddlewares.Count <= 0) Debug.Log($"No middleware was found for line: {this.CurrentLine}");
			this.MiddlewaresFinished?.Invoke();
		}
		/// <summary>
		/// Exact string match on the chat place name; returns null when no registered place
		/// matches.
		/// </summary>
		public IChat GetActiveChatPlaceByName(string name) => _activeChatPlaces.FirstOrDefault(e => e.GetActiveChatPlaceName().Equals(name));
		
		public          IChat GetLastUsedChatPlace()
		{
			// Falls back to the place named by DefaultLastUsedChatPlaceName and caches it. A null
			// result isn't cached, so the lookup runs again on the next call.
			return _lastUsedChatPlace ?? (_lastUsedChatPlace = this.GetActiveChatPlaceByName(this.DefaultLastUsedChatPlaceName));
		}

		public void AddActiveChatPlace(IChat chatPlace)
		{
			// Keeps the list free of duplicates when a place registers twice.
			if (!_activeChatPlaces.Contains(chatPlace)) _activeChatPlaces.Add(chatPlace);
		}
		
		public void RemoveActiveChatPlace(IChat chatPlace)
		{
			_activeChatPlaces.Remove(chatPlace);
			// Clearing the cache makes the next GetLastUsedChatPlace resolve the default place
			// again instead of returning a removed one.
			if (_lastUsedChatPlace == chatPlace) _lastUsedChatPlace = null;
		}
	}
}
