// Replacement for Zenject's BindInfo: what one binding says (contracts, concrete type or instance, scope, id, arguments, condition).
using System;
using System.Collections.Generic;

namespace Zenject
{
    internal sealed class BindInfo
    {
        public readonly List<Type> ContractTypes = new List<Type>();

        public Type ConcreteType;

        public bool HasInstance;

        public object Instance;

        public ScopeTypes Scope = ScopeTypes.Unset;

        public object Identifier;

        public object[] Arguments = Array.Empty<object>();

        /// <summary>Set by WhenInjectedInto: the binding serves only these requesting classes (and their subclasses).</summary>
        public List<Type> WhenInjectedInto;

        public bool NonLazy;

        /// <summary>Set for memory pools: builds the instance in the binding's container.</summary>
        public Func<DiContainer, object> Factory;

        public bool HasCachedInstance;

        public object CachedInstance;

        public bool Matches(InjectContext context)
        {
            if (!Equals(Identifier, context.Identifier))
            {
                return false;
            }

            if (WhenInjectedInto != null)
            {
                if (context.ObjectType == null)
                {
                    return false;
                }
                foreach (Type target in WhenInjectedInto)
                {
                    if (target.IsAssignableFrom(context.ObjectType))
                    {
                        return true;
                    }
                }
                return false;
            }

            return true;
        }

        internal enum ScopeTypes
        {
            Unset,
            Single,
            Cached,
        }
    }
}
