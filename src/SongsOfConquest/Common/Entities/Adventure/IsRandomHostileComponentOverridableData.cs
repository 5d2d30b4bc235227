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
	/// A hostile army drawn at random when the game starts.
	/// </summary>
	[Serializable]
	public class IsRandomHostileComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Identifier = string.Empty;
		[LevelEditor] public RandomTroopReference RandomTroopReference;
		[LevelEditor] public string EncounterName = string.Empty;
		[LevelEditor] public string BattleMapName = string.Empty;
		[LevelEditor] public BattleSurroundingReference BattleSurrounding;
		[LevelEditor] public CommanderTriggerData AreaTrigger = new CommanderTriggerData();
		[LevelEditor] public CommanderTriggerData PreBattleTrigger = new CommanderTriggerData();
		[LevelEditor] public CommanderTriggerData PostBattleTrigger = new CommanderTriggerData();
	}
}
