// Replacement for Zenject's ConditionCopyNonLazyBinder: the tail of a binding (WhenInjectedInto, NonLazy).
using System.Collections.Generic;

namespace Zenject
{
    public class ConditionCopyNonLazyBinder
    {
        internal ConditionCopyNonLazyBinder(BindInfo bindInfo)
        {
            BindInfo = bindInfo;
        }

        internal BindInfo BindInfo { get; }

        /// <summary>The binding serves only requests made while building or injecting a <typeparamref name="T"/>.</summary>
        public ConditionCopyNonLazyBinder WhenInjectedInto<T>()
        {
            BindInfo.WhenInjectedInto ??= new List<System.Type>();
            BindInfo.WhenInjectedInto.Add(typeof(T));
            return this;
        }

        /// <summary>The instance is made when the context resolves its roots, even if nothing asks for it.</summary>
        public void NonLazy()
        {
            BindInfo.NonLazy = true;
        }
    }
}
