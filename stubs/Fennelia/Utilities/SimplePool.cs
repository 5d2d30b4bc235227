// Replacement for the maker's framework object pool: reuses recycled objects before creating new ones.
using System;
using System.Collections.Generic;

namespace Fennelia.Utilities
{
    public class SimplePool<T> where T : class
    {
        private readonly Func<T> _create;
        private readonly bool _canGrow;
        private readonly Action<T> _onTake;
        private readonly Action<T> _onRecycle;
        private readonly Stack<T> _inactive = new Stack<T>();
        private readonly List<T> _active = new List<T>();

        public int CountActive => _active.Count;

        public SimplePool(Func<T> create, int initialCount, bool canGrow, Action<T> onTake, Action<T> onRecycle, Action<T> onDestroy)
        {
            _create = create;
            _canGrow = canGrow;
            _onTake = onTake;
            _onRecycle = onRecycle;
            for (int i = 0; i < initialCount; i++)
            {
                T item = _create();
                _onRecycle?.Invoke(item);
                _inactive.Push(item);
            }
        }

        /// <summary>Returns a recycled object, or a new one when none is free and the pool may grow (else null).</summary>
        public T Take()
        {
            T item;
            if (_inactive.Count > 0)
            {
                item = _inactive.Pop();
            }
            else if (_canGrow)
            {
                item = _create();
            }
            else
            {
                return null;
            }

            _active.Add(item);
            _onTake?.Invoke(item);
            return item;
        }

        public void RecycleAll()
        {
            T[] items = _active.ToArray();
            _active.Clear();
            foreach (T item in items)
            {
                _onRecycle?.Invoke(item);
                _inactive.Push(item);
            }
        }

        public IEnumerable<T> GetActive()
        {
            return _active.ToArray();
        }
    }
}
