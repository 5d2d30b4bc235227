using System;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// What interacting gives and takes, and what happens to the entity.
	/// </summary>
	[Serializable]
	public class RewardOnInteractComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public RuntimeReward Reward = new RuntimeReward();
		[LevelEditor] public RuntimePenalty Penalty = new RuntimePenalty();
		[LevelEditor] public InteractionEffect InteractionEffect;
		[LevelEditor] public string LocalizationKey = string.Empty;
	}
}
