using System.Collections.Generic;
using System.Linq;
using Architecture;
using UnityEngine;
using Zenject;

namespace Background
{
    /// <summary>
    /// Knows the active background places by name and the pictures by id. The first place to
    /// register is the default one.
    /// </summary>
    public class BackgroundManager
    {
        [Inject] private BackgroundLibrary _backgroundLibrary;
        private readonly List<BackgroundPlace> _activeBackgroundPlaces = new List<BackgroundPlace>();

        /// <summary>
        /// Whether the pictures shown from now on loop.
        /// </summary>
        public bool DefaultLoop { get; set; }

        /// <summary>
        /// The default place for a null or empty name; null when no active place has the name.
        /// </summary>
        public BackgroundPlace GetActiveBackgroundPlaceByName(string name) => string.IsNullOrEmpty(name)
            ? this._activeBackgroundPlaces.FirstOrDefault()
            : this._activeBackgroundPlaces.FirstOrDefault(e => e.GetPlaceName() == name);

        public Sprite GetBackgroundById(string id) => this._backgroundLibrary.backgrounds.Find(e => e.name.EqualsEx(id));

        public void AddActiveBackgroundPlace(BackgroundPlace place)
        {
            if (!this._activeBackgroundPlaces.Contains(place)) this._activeBackgroundPlaces.Add(place);
        }

        public void RemoveActiveBackgroundPlace(BackgroundPlace place) => this._activeBackgroundPlaces.Remove(place);
    }
}
