// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; internal set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public int childCount => this.children.Count;

        public Transform GetChild(int index) => this.children[index];

        /// <summary>
        /// The local position is kept here, while Unity's SetParent keeps the world position.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            this.parent?.children.Remove(this);
            this.parent = newParent;
            newParent?.children.Add(this);
            this.gameObject.Refresh();
        }

        public void SetSiblingIndex(int index)
        {
            if (this.parent == null) return;
            this.parent.children.Remove(this);
            this.parent.children.Insert(Math.Min(index, this.parent.children.Count), this);
        }
    }
}
