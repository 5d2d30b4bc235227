using System;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Tiles a stamp writes relative to the entity, as blocking tiles or road.
	/// </summary>
	[Serializable]
	public class StampEntry
	{
		public Vector2Int[] Points = Array.Empty<Vector2Int>();
		public bool IsBlocking;
	}
}
