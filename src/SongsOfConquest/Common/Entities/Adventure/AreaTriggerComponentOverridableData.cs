using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Fires its triggers when a commander enters the area.
	/// </summary>
	[Serializable]
	public class AreaTriggerComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public bool Enabled = true;
		[LevelEditor] public float Distance = 3;
		[LevelEditor] public string TriggerIdentifier = string.Empty;
		[LevelEditor] public List<TriggerData> TriggerData = new List<TriggerData>();
	}
}
