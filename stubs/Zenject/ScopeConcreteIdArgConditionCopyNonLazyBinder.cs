// Replacement for Zenject's binder chain after Bind/BindInterfacesTo/BindInstance: FromInstance, WithId, scopes, arguments.
using System;

namespace Zenject
{
    public class ScopeConcreteIdArgConditionCopyNonLazyBinder : ConditionCopyNonLazyBinder
    {
        private readonly DiContainer _container;

        internal ScopeConcreteIdArgConditionCopyNonLazyBinder(DiContainer container, BindInfo bindInfo) : base(bindInfo)
        {
            _container = container;
        }

        /// <summary>Every request gets this object; it is injected once, on first use or when the roots resolve.</summary>
        public ScopeConcreteIdArgConditionCopyNonLazyBinder FromInstance(object instance)
        {
            if (instance != null)
            {
                foreach (Type contract in BindInfo.ContractTypes)
                {
                    if (!contract.IsInstanceOfType(instance))
                    {
                        throw new ZenjectException($"Instance of type '{DiContainer.PrettyName(instance.GetType())}' bound as '{DiContainer.PrettyName(contract)}' does not derive from it.");
                    }
                }
            }
            BindInfo.HasInstance = true;
            BindInfo.Instance = instance;
            BindInfo.ConcreteType = instance?.GetType() ?? BindInfo.ConcreteType;
            _container.QueueForInject(instance);
            return this;
        }

        public ScopeConcreteIdArgConditionCopyNonLazyBinder WithId(object identifier)
        {
            BindInfo.Identifier = identifier;
            return this;
        }

        /// <summary>One instance per concrete type in this container, shared by all its AsSingle bindings.</summary>
        public ScopeConcreteIdArgConditionCopyNonLazyBinder AsSingle()
        {
            BindInfo.Scope = BindInfo.ScopeTypes.Single;
            return this;
        }

        /// <summary>One instance for this binding.</summary>
        public ScopeConcreteIdArgConditionCopyNonLazyBinder AsCached()
        {
            BindInfo.Scope = BindInfo.ScopeTypes.Cached;
            return this;
        }

        /// <summary>Values handed to the constructor and [Inject] members before the container resolves them, matched by type.</summary>
        public ScopeConcreteIdArgConditionCopyNonLazyBinder WithArguments(params object[] arguments)
        {
            BindInfo.Arguments = arguments ?? Array.Empty<object>();
            return this;
        }
    }
}
