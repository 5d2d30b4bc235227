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
	/// A faction dwelling with multipliers on its troop pool.
	/// </summary>
	[Serializable]
	public class DwellingBasedOnFactionComponentOverridableData : BasedOnFactionComponentOverridableData
	{
		[LevelEditor] public MapEntityMultiplier SizeStartingMultiplier = new MapEntityMultiplier(1);
		[LevelEditor] public MapEntityMultiplier SizeIncreaseMultiplier = new MapEntityMultiplier(1);
		[LevelEditor] public MapEntityMultiplier SizeMaxMultiplier = new MapEntityMultiplier(1);
		[LevelEditor] public MapEntityMultiplier CostMultiplier = new MapEntityMultiplier(1);
	}
}
