namespace SongsOfConquest.Client.UI
{
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// A memory pool of interface elements that shows an element while it is spawned and hides it
    /// while it waits in the pool.
    /// </summary>
    public class UIPool<T> : MemoryPool<T>, IUIPool<T>
    {
        protected override void OnCreated(T item)
        {
            SetActive(item, false);
        }

        protected override void OnSpawned(T item)
        {
            SetActive(item, true);
        }

        protected override void OnDespawned(T item)
        {
            SetActive(item, false);
        }

        private static void SetActive(T item, bool active)
        {
            if (item is Component component && component != null)
            {
                component.gameObject.SetActive(active);
            }
        }
    }
}
