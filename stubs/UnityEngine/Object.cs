// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Base of engine objects. As in Unity, a destroyed object compares equal to null.
    /// </summary>
    public class Object
    {
        internal bool destroyed;

        public string name { get; set; }

        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, b) || (IsDead(a) && IsDead(b));
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();
        private static bool IsDead(Object o) => o is null || o.destroyed;

        /// <summary>
        /// Copies the object, its children and their components; references between components
        /// inside the copy point to the copies. Nothing is injected into the copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            var copy = original.CloneTree(map);
            copy.name = original.name + "(Clone)";
            foreach (var clone in map.Values)
            {
                for (var type = clone.GetType(); type != null; type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.GetValue(clone) is Object value && map.TryGetValue(value, out var mapped)) field.SetValue(clone, mapped);
                    }
                }
            }
            copy.transform.SetParent(parent);
            return copy;
        }

        /// <summary>
        /// Carried out at the end of the frame: OnDisable and OnDestroy run, and a game object
        /// leaves its parent.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj != null) EngineLoop.destroyQueue.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.DestroyTree();
                gameObject.transform.SetParent(null);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                (component as MonoBehaviour)?.Kill();
                component.destroyed = true;
            }
        }
    }
}
