// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            this.transform = new Transform { gameObject = this };
            this.components.Add(this.transform);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        /// <summary>
        /// A destroyed object reads as inactive here, while Unity throws a
        /// MissingReferenceException when a destroyed game object's properties are read.
        /// </summary>
        public bool activeInHierarchy => !this.destroyed && this.activeSelf && (this.transform.parent == null || this.transform.parent.gameObject.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            this.components.Add(component);
            this.Refresh();
            return component;
        }

        public T GetComponent<T>() => this.components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            if (this.activeSelf == value) return;
            this.activeSelf = value;
            this.Refresh();
        }

        /// <summary>
        /// Every component of this object and of its children, inactive ones included.
        /// </summary>
        internal IEnumerable<Component> ComponentsInTree() =>
            this.components.Concat(this.transform.children.SelectMany(child => child.gameObject.ComponentsInTree()));

        /// <summary>
        /// Runs Awake and OnEnable, or OnDisable, on the scripts whose activity in the hierarchy changed.
        /// </summary>
        internal void Refresh()
        {
            var active = this.activeInHierarchy;
            foreach (var behaviour in this.components.OfType<MonoBehaviour>().ToArray()) behaviour.SetLive(active);
            foreach (var child in this.transform.children.ToArray()) child.gameObject.Refresh();
        }

        internal GameObject CloneTree(Dictionary<Object, Object> map)
        {
            var copy = new GameObject(this.name) { activeSelf = this.activeSelf };
            copy.transform.localPosition = this.transform.localPosition;
            copy.transform.localScale = this.transform.localScale;
            map[this] = copy;
            map[this.transform] = copy.transform;
            foreach (var component in this.components.Where(e => !(e is Transform)))
            {
                var clone = component.Clone(copy);
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in this.transform.children)
            {
                var childCopy = child.gameObject.CloneTree(map);
                childCopy.transform.parent = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        internal void DestroyTree()
        {
            foreach (var behaviour in this.components.OfType<MonoBehaviour>()) behaviour.Kill();
            foreach (var child in this.transform.children) child.gameObject.DestroyTree();
            this.destroyed = true;
        }
    }
}
