using System.Collections.Generic;
using UnityEngine;

namespace Background
{
    /// <summary>
    /// The background pictures; a picture's id is its name.
    /// </summary>
    [CreateAssetMenu(menuName = "SO/Library/BackgroundLibrary", fileName = "BackgroundLibrary")]
    public class BackgroundLibrary : ScriptableObject
    {
        public List<Sprite> backgrounds;
    }
}
