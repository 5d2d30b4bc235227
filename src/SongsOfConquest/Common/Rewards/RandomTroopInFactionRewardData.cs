using System;

namespace SongsOfConquest.Common.Rewards
{
	/// <summary>
	/// A random troop of a faction by cost and tier.
	/// </summary>
	[Serializable]
	public class RandomTroopInFactionRewardData
	{
		public MinMax CostMinMax = new MinMax(0, 1000);
		public MinMax TierMinMax = new MinMax(1, 3);
		public TroopUpgradeType UpgradeType;
	}
}
