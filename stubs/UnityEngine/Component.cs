// Stand-in for UnityEngine: the engine, plainly; written from the calls of this project.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => this.gameObject.transform;

        public T GetComponent<T>() => this.gameObject.GetComponent<T>();

        internal virtual Component Clone(GameObject owner)
        {
            var clone = (Component)this.MemberwiseClone();
            clone.gameObject = owner;
            return clone;
        }
    }

    /// <summary>
    /// Scripts. Awake runs the first time the object is active in the hierarchy, then OnEnable;
    /// OnDisable when it stops being active; OnDestroy when it is destroyed after an Awake. The
    /// private or protected methods are found by name, as Unity does.
    /// </summary>
    public class MonoBehaviour : Component
    {
        internal static readonly List<MonoBehaviour> Live = new List<MonoBehaviour>();
        private static readonly Dictionary<(Type, string), MethodInfo> Methods = new Dictionary<(Type, string), MethodInfo>();
        private bool _awoken, _live;
        internal CancellationTokenSource destroyCancellation;

        internal bool IsLive => this._live;

        internal void SetLive(bool live)
        {
            if (live == this._live || this.destroyed) return;
            if (live && !this._awoken)
            {
                this._awoken = true;
                this.Call("Awake");
                if (!this.gameObject.activeInHierarchy) return;
            }
            this._live = live;
            if (live) Live.Add(this);
            else Live.Remove(this);
            this.Call(live ? "OnEnable" : "OnDisable");
        }

        internal void Kill()
        {
            this.SetLive(false);
            if (this._awoken) this.Call("OnDestroy");
            this.destroyed = true;
            this.destroyCancellation?.Cancel();
        }

        internal void Call(string method)
        {
            var type = this.GetType();
            if (!Methods.TryGetValue((type, method), out var info))
            {
                for (var t = type; info == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    info = t.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                Methods[(type, method)] = info;
            }
            try
            {
                info?.Invoke(this, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal override Component Clone(GameObject owner)
        {
            var clone = (MonoBehaviour)base.Clone(owner);
            clone._awoken = clone._live = false;
            clone.destroyCancellation = null;
            return clone;
        }
    }
}
