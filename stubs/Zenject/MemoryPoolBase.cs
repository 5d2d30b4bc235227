// Replacement for Zenject's MemoryPoolBase: keeps despawned items and reuses them; new items come from the binding's factory.
using System;
using System.Collections.Generic;

namespace Zenject
{
    public abstract class MemoryPoolBase<TContract> : IMemoryPool
    {
        private readonly Stack<TContract> _inactiveItems = new Stack<TContract>();
        private Func<TContract> _factory;

        /// <summary>Called by the pool's binding: how new items are made.</summary>
        internal void Construct(Func<TContract> factory)
        {
            _factory = factory;
        }

        /// <summary>
        /// Unlike Zenject, which asserts when an item is despawned twice, this stub pushes it
        /// again; it also keeps no active count or maximum size.
        /// </summary>
        public void Despawn(TContract item)
        {
            OnDespawned(item);
            _inactiveItems.Push(item);
        }

        protected TContract GetInternal()
        {
            TContract item = _inactiveItems.Count > 0 ? _inactiveItems.Pop() : AllocNew();
            OnSpawned(item);
            return item;
        }

        protected virtual void OnCreated(TContract item)
        {
        }

        protected virtual void OnSpawned(TContract item)
        {
        }

        protected virtual void OnDespawned(TContract item)
        {
        }

        private TContract AllocNew()
        {
            if (_factory == null)
            {
                throw new ZenjectException($"Memory pool '{DiContainer.PrettyName(GetType())}' was not made through BindMemoryPool, so it cannot create items.");
            }
            TContract item = _factory();
            OnCreated(item);
            return item;
        }
    }
}
