using System;
using SongsOfConquest.Common.Gamestate;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// A troop drawn at random by faction, tier and gold value when the game starts.
	/// </summary>
	[Serializable]
	public struct RandomTroopReference
	{
		public FactionReference faction;
		public TroopTier tier;
		public TroopUpgradeType upgrade;
		public int goldValue;
		public int troopCount;
	}
}
