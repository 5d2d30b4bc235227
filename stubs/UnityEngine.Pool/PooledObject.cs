// Stand-in for UnityEngine.Pool's PooledObject: returns its value to the pool when disposed.
namespace UnityEngine.Pool
{
    using System;

    public struct PooledObject<T> : IDisposable where T : class
    {
        private readonly T _value;
        private readonly Action<T> _release;

        internal PooledObject(T value, Action<T> release)
        {
            _value = value;
            _release = release;
        }

        public void Dispose()
        {
            _release?.Invoke(_value);
        }
    }
}
