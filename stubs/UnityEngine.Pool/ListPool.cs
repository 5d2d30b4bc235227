// Stand-in for UnityEngine.Pool's ListPool: hands out cleared lists and takes them back when the PooledObject is disposed.
namespace UnityEngine.Pool
{
    using System.Collections.Generic;

    public static class ListPool<T>
    {
        private static readonly Stack<List<T>> _free = new Stack<List<T>>();

        public static List<T> Get()
        {
            return _free.Count > 0 ? _free.Pop() : new List<T>();
        }

        public static PooledObject<List<T>> Get(out List<T> value)
        {
            value = Get();
            return new PooledObject<List<T>>(value, Release);
        }

        public static void Release(List<T> toRelease)
        {
            toRelease.Clear();
            _free.Push(toRelease);
        }
    }
}
