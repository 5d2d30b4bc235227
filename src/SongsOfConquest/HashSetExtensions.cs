using System.Collections.Generic;

namespace SongsOfConquest
{
	public static class HashSetExtensions
	{
		/// <summary>
		/// Adds every item; items already in the set are skipped.
		/// </summary>
		public static void AddRange<T>(this HashSet<T> set, IEnumerable<T> items)
		{
			foreach (T item in items)
			{
				set.Add(item);
			}
		}
	}
}
