using System;
using System.Collections.Generic;

namespace SongsOfConquest.Common.Rewards
{
	/// <summary>
	/// The rewards given together.
	/// </summary>
	[Serializable]
	public class RuntimeReward
	{
		public List<RuntimeRewardData> RewardDataList = new List<RuntimeRewardData>();
	}
}
