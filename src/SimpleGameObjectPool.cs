using System;
using System.Collections.Generic;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// A pool of prefab instances kept under one parent. Spawn reuses a despawned instance or
    /// clones the prefab through the container, so new instances are injected; Despawn hides the
    /// instance and keeps it for the next Spawn. ActiveEntries lists the spawned instances in spawn
    /// order, and callers may sort it.
    /// </summary>
    public class SimpleGameObjectPool<T> where T : Component
    {
        private readonly T _prefab;
        private readonly Transform _parent;
        private readonly DiContainer _container;
        private readonly Stack<T> _inactiveEntries = new Stack<T>();

        /// <summary>
        /// Called with each instance after it is despawned, so the owner can reset it.
        /// </summary>
        public event Action<T> OnDespawned;

        public List<T> ActiveEntries { get; } = new List<T>();

        public SimpleGameObjectPool(T prefab, Transform parent, DiContainer container)
        {
            _prefab = prefab;
            _parent = parent;
            _container = container;
        }

        public T Spawn()
        {
            T entry = null;
            // Instances destroyed together with their parent compare equal to null and are skipped.
            while (entry == null && _inactiveEntries.Count > 0)
            {
                entry = _inactiveEntries.Pop();
            }

            if (entry == null)
            {
                entry = _container.InstantiatePrefab(_prefab, _parent).GetComponent<T>();
            }

            entry.gameObject.SetActive(true);
            ActiveEntries.Add(entry);
            return entry;
        }

        /// <summary>
        /// An instance that is not active in this pool is ignored; one already destroyed is only
        /// dropped.
        /// </summary>
        public void Despawn(T entry)
        {
            if (!ActiveEntries.Remove(entry))
            {
                return;
            }

            if (entry != null)
            {
                entry.gameObject.SetActive(false);
                _inactiveEntries.Push(entry);
                OnDespawned?.Invoke(entry);
            }
        }

        public void DespawnAll()
        {
            for (int i = ActiveEntries.Count - 1; i >= 0; i--)
            {
                Despawn(ActiveEntries[i]);
            }
        }
    }
}
