/*
 * Asset naming the Ink story to load at startup and the knot to start at, with a testing override.
 */
using System;
using UnityEngine;

namespace Dialogue
{
    [Serializable]
    [CreateAssetMenu(menuName = "SO/Settings/InkManagerSettings", fileName = "InkManagerSettings")]
    public class InkManagerSettings : ScriptableObject
    {
        public string StoryNameOnAwake;
        public string KnotNameToStart;
        /// <summary>
        /// When true, InkManager starts at TestingStartKnot and ignores KnotNameToStart.
        /// </summary>
        public bool TestingStart;
        public string TestingStartKnot;
    }
}
