/*
 * Level-editor data for a hostile army described by one random troop reference instead of nine
 * fixed slots, with the same encounter, battle-map, surrounding and trigger settings as the fixed
 * army but no artwork direction. Strings start empty and the three triggers are created up front.
 */
using System;
using SongsOfConquest.Common.Map;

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
