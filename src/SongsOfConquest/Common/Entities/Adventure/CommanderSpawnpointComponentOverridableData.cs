/*
 * Level editor data for a commander spawn point. Every field starts non-null: the commander is
 * Random, the spawn type is StartingSpawnpoint, and the army and trigger lists are empty.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The commander that spawns here, its team, army and triggers.
	/// </summary>
	[Serializable]
	public class CommanderSpawnpointComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public CommanderReference Commander = CommanderReference.Random;
		[LevelEditor]
		public StartingTeamInfo StartingTeam = new StartingTeamInfo();
		[LevelEditor]
		public CommanderSpawnPointType SpawnPointType;
		[LevelEditor]
		public List<TroopReference> StartingArmy = new List<TroopReference>();
		/// <summary>
		/// The area, pre-battle and post-battle triggers are objects of their own, separate from
		/// the general Triggers list.
		/// </summary>
		[LevelEditor]
		public CommanderTriggerData AreaTrigger = new CommanderTriggerData();
		[LevelEditor]
		public CommanderTriggerData PreBattleTrigger = new CommanderTriggerData();
		[LevelEditor]
		public CommanderTriggerData PostBattleTrigger = new CommanderTriggerData();
		[LevelEditor]
		public List<CommanderTriggerData> Triggers = new List<CommanderTriggerData>();
	}
}
