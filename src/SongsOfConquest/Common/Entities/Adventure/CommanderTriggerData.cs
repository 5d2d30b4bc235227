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
	/// A trigger of a commander, hostile or town: when it fires and what it does.
	/// </summary>
	[Serializable]
	public class CommanderTriggerData
	{
		[LevelEditor]
		public CommanderTriggerState State = CommanderTriggerState.Disabled;
		[LevelEditor]
		public CommanderTriggerType Type;
		[LevelEditor]
		public float Distance = 3;
		[LevelEditor]
		public string TriggerIdentifier = string.Empty;
		[LevelEditor]
		public List<TriggerData> TriggerData = new List<TriggerData>();
	}
}
