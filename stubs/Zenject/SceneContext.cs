// Stand-in for Zenject: field and method injection from a small container, and a scene context.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zenject
{
    public abstract class MonoInstaller : MonoBehaviour
    {
        internal DiContainer container;

        protected DiContainer Container => this.container;

        public abstract void InstallBindings();
    }

    /// <summary>
    /// Wakes first in its scene (put it on the scene's root object): runs the installers, injects
    /// every script under the root before their Awake, then initializes the IInitializables in
    /// binding order. Ticks the ITickables every frame and disposes the IDisposables when destroyed.
    /// </summary>
    public class SceneContext : MonoBehaviour
    {
        public List<MonoInstaller> Installers = new List<MonoInstaller>();
        private List<ITickable> _tickables = new List<ITickable>();

        public DiContainer Container { get; private set; }

        private void Awake()
        {
            this.Container = new DiContainer();
            foreach (var installer in this.Installers)
            {
                installer.container = this.Container;
                installer.InstallBindings();
            }
            foreach (var behaviour in this.gameObject.ComponentsInTree().OfType<MonoBehaviour>()) this.Container.Inject(behaviour);
            this.Container.ResolveAll<IInitializable>().ForEach(e => e.Initialize());
            this._tickables = this.Container.ResolveAll<ITickable>();
        }

        private void Update() => this._tickables.ForEach(e => e.Tick());

        private void OnDestroy() => this.Container.ResolveAll<IDisposable>().ForEach(e => e.Dispose());
    }
}
