using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The starting level of a building.
	/// </summary>
	[Serializable]
	public class LevelComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public int Level = 1;
	}
}
