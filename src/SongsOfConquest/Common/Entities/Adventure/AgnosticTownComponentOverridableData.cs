/*
 * Per-placement settings of a town whose faction follows its owner; each field carries the
 * LevelEditor attribute, and the class is serializable.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A town whose faction follows its owner: owner, forced faction, level and triggers.
	/// </summary>
	[Serializable]
	public class AgnosticTownComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public string Identifier = string.Empty;
		[LevelEditor]
		public StartingTeamInfo StartingTeam = new StartingTeamInfo();
		/// <summary>
		/// ShowRandom is off, so this field offers no random entry; it starts at
		/// FactionReference.NoneIndex.
		/// </summary>
		[LevelEditor]
		[FactionReference(ShowRandom = false)]
		public FactionReference ForcedFaction = new FactionReference(FactionReference.NoneIndex);
		[LevelEditor]
		public int Level = 1;
		[LevelEditor]
		public List<CommanderTriggerData> Triggers = new List<CommanderTriggerData>();
	}
}
