// Replacement for Zenject's memory pool binder: initial size, items from a prefab under a transform, condition, NonLazy.
using UnityEngine;

namespace Zenject
{
    public class MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> : ConditionCopyNonLazyBinder
    {
        internal MemoryPoolIdInitialSizeMaxSizeBinder(BindInfo bindInfo) : base(bindInfo)
        {
        }

        internal int InitialSize { get; private set; }

        internal Object Prefab { get; private set; }

        internal Transform Parent { get; private set; }

        public MemoryPoolIdInitialSizeMaxSizeBinder<TItemContract> WithInitialSize(int size)
        {
            InitialSize = size;
            return this;
        }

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
