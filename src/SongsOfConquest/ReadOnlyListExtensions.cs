using System.Collections.Generic;

namespace SongsOfConquest
{
	public static class ReadOnlyListExtensions
	{
		/// <summary>
		/// Picks a random item; false (and the default value) when the list is empty.
		/// </summary>
		public static bool GetRandom<T>(this IReadOnlyList<T> list, out T item)
		{
			if (list == null || list.Count == 0)
			{
				item = default;
				return false;
			}

			item = list[UnityEngine.Random.Range(0, list.Count)];
			return true;
		}
	}
}
