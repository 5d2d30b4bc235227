using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Whether the town may build walls.
	/// </summary>
	[Serializable]
	public class WallsComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public bool PreventWallsConstruction;
	}
}
