using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;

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
