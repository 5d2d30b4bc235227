using System;
using System.Collections.Generic;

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
