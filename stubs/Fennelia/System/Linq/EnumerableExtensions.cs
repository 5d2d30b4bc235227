// Replacement for the maker's framework sequence helpers (they live in the System.Linq namespace).
using System.Collections.Generic;

namespace System.Linq
{
    public static class EnumerableExtensions
    {
        /// <summary>Calls action with each element's index and the element, in order.</summary>
        public static void ForEach<T>(this IEnumerable<T> source, Action<int, T> action)
        {
            int index = 0;
            foreach (T item in source)
            {
                action(index, item);
                index++;
            }
        }
    }
}
