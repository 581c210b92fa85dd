/*
 * Holds named Ink story assets and builds a runtime Story from the one whose name matches.
 */
using System;

using Architecture;

using Ink.Runtime;
using UnityEngine;
using JetBrains.Annotations;
using System.Collections.Generic;

namespace Dialogue
{
    [Serializable]
    public class InkTextAsset
    {
        public string Name;
        public TextAsset TextAsset;
    }

    [CreateAssetMenu(menuName = "SO/Library/InkStoryLibrary", fileName = "InkStoryLibrary")]
    public class InkStoryLibrary : ScriptableObject
    {

        public List<InkTextAsset> allInkStoriesTextAssets;


        [CanBeNull]
        public Story CreateStoryFromAssetByName(string storyName)
        {

            // Takes the first entry whose Name matches by EqualsEx.
            var requestedAsset = allInkStoriesTextAssets.Find
                (e => e.Name.EqualsEx(storyName));
            if (requestedAsset != null)
            {
                // Each call builds a new Story from the asset text, so each result starts with its
                // own state.
                return new Story(requestedAsset.TextAsset.text);
            }

            // No match gives null, which InkManager stores as its current story.
            return null;
        }
    }
}
