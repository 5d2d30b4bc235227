// Replacement for Zenject's memory pool binder: items from a prefab under a transform, condition, NonLazy.
using UnityEngine;

namespace Zenject
{
    public class MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> : ConditionCopyNonLazyBinder
    {
        internal MemoryPoolIdInitialSizeMaxSizeBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }

        internal Object Prefab { get; private set; }

        internal Transform Parent { get; private set; }

        /// <summary>Each new item is a clone of <paramref name="prefab"/>, injected, and its <typeparamref name="TItemContract"/> component is the item.</summary>
        public MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> FromComponentInNewPrefab(Object prefab)
        {
            Prefab = prefab;
            return this;
        }

        public MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> UnderTransform(Transform parent)
        {
            Parent = parent;
            return this;
        }
    }
}
