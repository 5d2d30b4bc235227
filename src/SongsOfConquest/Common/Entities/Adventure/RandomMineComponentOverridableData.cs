using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Artifacts;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;
using SongsOfConquest.Common.Bacterias;
using SongsOfConquest.Common.Gamestate;
using UnityEngine;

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
