/*
 * Turns a stamp entry's relative points into absolute cartography updates by offsetting each point
 * from the given map position, every update sharing the entry's blocking flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Turns a stamp entry into cartography value updates at a map position.
	/// </summary>
	public static class CommonStampComponent
	{
		public static List<Fennelia.Cartography.CartographyValueUpdate> CreateStamps(ushort blueprintId, TeamState team, Unity.Mathematics.int2 position, StampEntry entry, params bool[] options)
		{
			var updates = new List<Fennelia.Cartography.CartographyValueUpdate>();

			// A null entry or a null point list yields an empty list instead of an exception; e.g.
			// point (1,-2) at position (10,5) becomes (11,3).
			foreach (Vector2Int point in entry?.Points ?? Array.Empty<Vector2Int>())
			{
				updates.Add(new Fennelia.Cartography.CartographyValueUpdate
				{
					position = new Unity.Mathematics.int2(position.x + point.x, position.y + point.y),
					isBlocking = entry.IsBlocking,
				});
			}

			return updates;
		}
	}
}
