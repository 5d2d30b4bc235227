using System;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.Common.Penalties
{
	/// <summary>
	/// A random hostile spawned as a penalty.
	/// </summary>
	[Serializable]
	public class CreateRandomHostileData
	{
		public FactionReference Faction = new FactionReference(FactionReference.RandomIndex);
		public TroopTier Tier = TroopTier.Tier1;
		public int MaxCost = 1000;
		public string SpawnLocation = string.Empty;
		public int TroopCount = 1;
	}
}
