/*
 * A collection of passives with type lookups. GetOfType returns the first element of the given
 * type, or null. IsTypeOn reports whether such a passive exists and its State is on.
 */
using System.Collections.ObjectModel;
using System.Linq;
using JetBrains.Annotations;
using UnityEngine;

namespace Dialogue
{
    public class DMPassivesCollection  : Collection<DMPassiveBase>
    {
        [CanBeNull]
        public T GetOfType<T>() where T : DMPassiveBase
        {
            return this.FirstOrDefault(e => e is T) as T;
        }

        public bool ContainsType<T>() where T : DMPassiveBase
        {
            return this.Any(e => e is T);
        }

        public bool IsTypeOn<T>() where T : DMPassiveBase
        {
            var value = GetOfType<T>();
            // A missing passive is logged as an error, but the method still answers false instead
            // of throwing.
            if (value == null)
            {
                Debug.LogError("Couldn't find dm handler of type " + typeof(T));
            }
            return value != null && value.State;
        }
    }
}
