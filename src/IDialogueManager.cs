using System;
using Architecture;

using CharacterManagement;
using UnityEngine;

namespace Dialogue
{
    public interface IDialogueManager
    {
        string GetLastVisitedStoryPoint();
        void SetLastVisitedStoryPoint(string value);

        /// <summary>
        /// Settable, so other code can replace the sentence shown.
        /// </summary>
        DialogueSentence CurrentDialogueSentence { set; get; }
        DMPassivesCollection DmPassives { get; }

        //action given to the start for to save the last dialogue used only if the specific request is met
        //This way the game wont save the timeline if the player just mess around with the game. 
        Action MiddlewaresStarted { get; set; }
        Action<DialogueSentence> CurrentDialogueChanged { set; get; }
        Action<ICharacter> SpeakerChanged { set; get; }
        Action StoryEnd { set; get; } //only for ending the timeline.
        Action ChoicePresent { set; get; } //only for choices
        /// <summary>
        /// Used by IsBlocked. While it holds any value, continuing the story is expected to be held
        /// back.
        /// </summary>
        StringModVal ContinueBlocker { get; }
        ICharacter LastSpeaker { get; set;}
        ICharacter CurrentSpeaker { get; set; }
        void ContinueOnNewFrame();

        void ContinueImmediate();
        bool IsChoiceAvailable();
        bool IsBlocked();
        bool IsStoryFinished();
        bool IsLineAvailable();
        bool IsDifferentSpeakerThanCurrent(ICharacter checkingSpeaker);
        void MoveToPointInStory(string storyPoint);
        void AssignNewLineFromLineProvider();
        void StartLineMiddleware();
        /// <summary>
        /// Looks up an active chat place by its name.
        /// </summary>
        IChat GetActiveChatPlaceByName(string name);
        IChat GetLastUsedChatPlace();
        void AddActiveChatPlace(IChat chatPlace);
        void RemoveActiveChatPlace(IChat chatPlace);

    }
}
