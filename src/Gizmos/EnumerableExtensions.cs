using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor.Gizmos
{
	/// <summary>
	/// Sequence helpers the gizmos use.
	/// </summary>
	public static class EnumerableExtensions
	{
		/// <summary>
		/// The elements in order, keeping only the first element for each key.
		/// </summary>
		public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector)
		{
			HashSet<TKey> seenKeys = new HashSet<TKey>();

			foreach (TSource element in source)
			{
				if (seenKeys.Add(keySelector(element)))
				{
					yield return element;
				}
			}
		}
	}
}
