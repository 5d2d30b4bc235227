/*
 * Level-editor data for a fixed hostile army: nine separate troop slots, encounter and battle-map
 * names, surroundings, artwork facing and three commander triggers. String fields start empty and
 * the triggers are created up front, so a fresh instance has no null strings or triggers, while
 * the troop, surrounding and direction fields keep their type defaults until the data fills them.
 */
using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A hostile army of up to nine stacks, its battle settings and triggers.
	/// </summary>
	[Serializable]
	public class IsHostileComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Identifier = string.Empty;
		[LevelEditor] public TroopReference Troop1;
		[LevelEditor] public TroopReference Troop2;
		[LevelEditor] public TroopReference Troop3;
		[LevelEditor] public TroopReference Troop4;
		[LevelEditor] public TroopReference Troop5;
		[LevelEditor] public TroopReference Troop6;
		[LevelEditor] public TroopReference Troop7;
		[LevelEditor] public TroopReference Troop8;
		[LevelEditor] public TroopReference Troop9;
		[LevelEditor] public string EncounterName = string.Empty;
		[LevelEditor] public string BattleMapName = string.Empty;
		[LevelEditor] public BattleSurroundingReference BattleSurrounding;
		[LevelEditor] public ArtworkDirection ArtworkDirection;
		[LevelEditor] public CommanderTriggerData AreaTrigger = new CommanderTriggerData();
		[LevelEditor] public CommanderTriggerData PreBattleTrigger = new CommanderTriggerData();
		[LevelEditor] public CommanderTriggerData PostBattleTrigger = new CommanderTriggerData();
	}
}
