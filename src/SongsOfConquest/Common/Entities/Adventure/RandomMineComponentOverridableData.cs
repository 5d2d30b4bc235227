using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The owner of a random mine and which resources it may give.
	/// </summary>
	[Serializable]
	public class RandomMineComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public StartingTeamInfo StartingTeam = new StartingTeamInfo();
		[LevelEditor] public bool Gold = true;
		[LevelEditor] public bool Glimmerweave = true;
		[LevelEditor] public bool AncientAmber = true;
		[LevelEditor] public bool CelestialOre = true;
	}
}
