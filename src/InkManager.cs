using System;
using System.Collections.Generic;
using Architecture;
using Ink;
using Ink.Runtime;

using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace Dialogue
{
    /// <summary>
    /// Owns the single running Ink story. It creates the story from settings on startup, advances
    /// it, and tracks the last visited knot and the saved state taken at that knot.
    /// </summary>
    public class InkManager : IInitializable
    {
        [Inject] public InkStoryLibrary InkStoryLibrary;
        [Inject] public InkManagerSettings InkManagerSettings;
        public Story currentStory; // Story is a class created in Ink source 
        public string currentStoryName = "";
        public Action LastVisitedKnotUpdated;


        //Last Knot visited in the story


        //Story State on the last ink knot updated
        //Can save last knot visisted and state so to prevent need of knot jumping on save load
        public string LastVisitedKnot { get; private set; }
        public string StoryOnLastKnot { get; private set; }

        public void Initialize()
        {
            CreateStoryFromSettings();

            // The error handler is attached before any knot jump, so errors from the first
            // ChoosePathString are logged. Warnings and errors go to different log levels.
            currentStory.onError += (errorMessage, errorType) =>
            {
                if (errorType == ErrorType.Warning)
                    Debug.LogWarning(errorMessage);
                else
                    Debug.LogError(errorMessage);
            };

            BindExternalFunctionsToCurrentStory();
            BindObserversToCurrentStory();
            // The testing start knot wins over the normal start knot. If the normal one is empty,
            // the story starts at its top.
            MoveStoryToDefaultKnot();
        }

        private void CreateStoryFromSettings()
        {
            currentStoryName = InkManagerSettings.StoryNameOnAwake;
            currentStory = InkStoryLibrary.CreateStoryFromAssetByName(currentStoryName);
        }

        private void MoveStoryToDefaultKnot()
        {
            if (InkManagerSettings.TestingStart)
            {
                MoveToStoryKnot(InkManagerSettings.TestingStartKnot);
            }
            else
            {
                if (!String.IsNullOrEmpty(InkManagerSettings.KnotNameToStart))
                    MoveToStoryKnot(InkManagerSettings.KnotNameToStart);
            }
        }

        /// <summary>
        /// A null or empty save is ignored and the current state is kept.
        /// </summary>
        public void LoadJsonStoryState(string json)
        {
            if (string.IsNullOrEmpty(json))
                return;

            currentStory.state.LoadJson(json);
        }

        public string GetCurrentStoryStateJson()
        {
            return currentStory.state.ToJson();
        }

        private void BindExternalFunctionsToCurrentStory()
        {
        }

        private void BindObserversToCurrentStory()
        {
            // The story must define a "lastVisitedKnot" variable. Every time the script changes
            // it, the state is captured and the change is broadcast.
            currentStory.ObserveVariable("lastVisitedKnot", UpdateLastVisitedKnotInkObserver);
        }

        private void UpdateLastVisitedKnotInkObserver(string variableName, object knotName)
        {
            // State JSON is captured before the knot name is updated, so listeners see a knot and
            // state that match.
            SetStoryOnLastKnot(GetCurrentStoryStateJson());
            LastVisitedKnot = knotName.ToString();
            LastVisitedKnotUpdated?.Invoke();
        }

        /// <summary>
        /// An empty knot name is ignored so the last known knot is not wiped.
        /// </summary>
        public void SetLastVisitedKnot(string knot)
        {
            if (StringEx.IsNullOrEmpty(knot))
                return;
            
            LastVisitedKnot = knot;
        }

        public void SetStoryOnLastKnot(string json)
        {
            if (string.IsNullOrEmpty(json))
                return;

            StoryOnLastKnot = json;
        }

        public void MoveToStoryKnot(string storyPointName)
        {
            currentStory.ChoosePathString(storyPointName);
        }

        public List<string> GetListOfTags()
        {
            return currentStory.currentTags;
        }

        public bool IsLineAvailable()
        {
            return currentStory.canContinue;
        }

        public bool IsEndOfStory()
        {
            return !IsLineAvailable() && !IsChoiceAvailable();
        }
        
        /// <summary>
        /// Get the next line as string. Returns an empty string if there are no lines left in the story
        /// or the line is empty; such lines still need to be handled by the controller.
        /// Call this method only if IsLineAvailable() is true.
        /// </summary>
        [CanBeNull]
        public string GetNextLine()
        {
            // Returns "" rather than null when the story cannot continue, so callers can treat ""
            // as no text.
            if (!currentStory.canContinue)
                return "";

            //get the next line
            var newLine = currentStory.Continue();
            
            //important if someone accidentally made a line where new line is written, very bad if happened and is empty
            if (newLine == "/n" || newLine == "\n")
            {
                // A line holding only a newline is skipped by reading the next one, so a stray
                // blank line in the script does not show as empty speech.
                newLine = GetNextLine();
            }

            newLine = newLine?.Trim();

            return !string.IsNullOrEmpty(newLine) ? newLine : "";
        }

        public bool IsChoiceAvailable()
        {
            return currentStory.currentChoices.Count > 0;
        }

        public List<Choice> GetCurrentChoices()
        {
            return currentStory.currentChoices;
        }

        public void MakeAChoice(int index)
        {
            currentStory.ChooseChoiceIndex(index);
        }
    }
}
