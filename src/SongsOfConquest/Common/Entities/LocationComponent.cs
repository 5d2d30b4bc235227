using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The tiles a map entity blocks, relative to its position.
	/// </summary>
	[Serializable]
	public class LocationComponent : AbstractMapEntityComponentBlueprint
	{
		public List<Vector2Int> LocalBlockingPoints = new List<Vector2Int>();
	}
}
