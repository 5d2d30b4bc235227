using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Spawns a commander at a spawn point.
	/// </summary>
	[Serializable]
	public class SpawnCommanderTriggerData
	{
		public string Identifier = string.Empty;
		public bool SuppressEffect;
	}
}
