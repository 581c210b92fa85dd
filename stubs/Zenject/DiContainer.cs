// Stand-in for Zenject: field and method injection from a small container, and a scene context.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject
{
    /// <summary>
    /// Only fields and methods take this attribute here, while Zenject's also marks constructors,
    /// properties and parameters.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Method)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }
    }

    public interface IInitializable
    {
        void Initialize();
    }

    public interface ITickable
    {
        void Tick();
    }

    /// <summary>
    /// Every binding gives one instance: the one handed in, or a single one of its concrete type,
    /// shared by all bindings to that type and cached before its members are filled.
    /// </summary>
    public class DiContainer
    {
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private readonly List<BindingBuilder> _bindings = new List<BindingBuilder>();
        private readonly Dictionary<Type, object> _singles = new Dictionary<Type, object>();

        public DiContainer() => this.BindInstance(this);

        public BindingBuilder Bind<TContract>()
        {
            var binding = new BindingBuilder(this, typeof(TContract));
            this._bindings.Add(binding);
            return binding;
        }

        public BindingBuilder BindInstance<TContract>(TContract instance) => this.Bind<TContract>().FromInstance(instance);

        public BindingBuilder BindInterfacesAndSelfTo<T>()
        {
            var binding = this.Bind<T>();
            binding.Contracts.AddRange(typeof(T).GetInterfaces());
            return binding;
        }

        public T Resolve<T>() => (T)this.Resolve(typeof(T), null);

        public T Instantiate<T>()
        {
            // Only a parameterless constructor is used, while Zenject also fills constructor
            // parameters.
            var instance = Activator.CreateInstance<T>();
            this.Inject(instance);
            return instance;
        }

        public void Inject(object target)
        {
            for (var type = target.GetType(); type != null; type = type.BaseType)
            {
                foreach (var field in type.GetFields(Members))
                    if (field.GetCustomAttribute<InjectAttribute>() is InjectAttribute inject) field.SetValue(target, this.Resolve(field.FieldType, inject.Id));
                foreach (var method in type.GetMethods(Members).Where(e => e.IsDefined(typeof(InjectAttribute))))
                    method.Invoke(target, method.GetParameters().Select(e => this.Resolve(e.ParameterType, null)).ToArray());
            }
        }

        /// <summary>
        /// The instances bound to TContract, in binding order, each once.
        /// </summary>
        internal List<TContract> ResolveAll<TContract>() =>
            this._bindings.Where(e => e.Contracts.Contains(typeof(TContract))).Select(e => e.GetInstance()).Distinct().Cast<TContract>().ToList();

        private object Resolve(Type type, object id)
        {
            // With several matching bindings the last one wins here, where Zenject throws for more
            // than one match, and a miss throws InvalidOperationException instead of Zenject's own
            // exception.
            var binding = this._bindings.LastOrDefault(e => e.Contracts.Contains(type) && Equals(e.Id, id));
            if (binding == null) throw new InvalidOperationException($"Unable to resolve {type.Name}" + (id == null ? "" : $" with id {id}"));
            return binding.GetInstance();
        }

        internal object Single(Type concrete)
        {
            if (this._singles.TryGetValue(concrete, out var instance)) return instance;
            instance = Activator.CreateInstance(concrete);
            this._singles[concrete] = instance;
            this.Inject(instance);
            return instance;
        }
    }

    public class BindingBuilder
    {
        private readonly DiContainer _container;
        private Type _concrete;
        private object _instance;
        private bool _fromInstance;

        internal BindingBuilder(DiContainer container, Type contract)
        {
            this._container = container;
            this._concrete = contract;
            this.Contracts.Add(contract);
        }

        internal List<Type> Contracts { get; } = new List<Type>();
        internal object Id { get; private set; }

        public BindingBuilder To<TConcrete>()
        {
            this._concrete = typeof(TConcrete);
            return this;
        }

        public BindingBuilder FromInstance(object instance)
        {
            this._instance = instance;
            this._fromInstance = true;
            return this;
        }

        public BindingBuilder WithId(object id)
        {
            this.Id = id;
            return this;
        }

        public BindingBuilder AsSingle() => this;

        internal object GetInstance() => this._fromInstance ? this._instance : this._container.Single(this._concrete);
    }
}
