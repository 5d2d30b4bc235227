using System;
using SongsOfConquest.Common.Map;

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
