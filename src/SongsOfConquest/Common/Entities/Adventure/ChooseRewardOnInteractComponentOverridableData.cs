/*
 * Level editor data for a choice between a reward and a penalty. Both start as new objects, and
 * DestroyOnInteract defaults to true.
 */
using System;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Rewards;
using SongsOfConquest.Common.Penalties;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A reward or a penalty to choose between.
	/// </summary>
	[Serializable]
	public class ChooseRewardOnInteractComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public RuntimeReward Reward = new RuntimeReward();
		[LevelEditor] public RuntimePenalty Penalty = new RuntimePenalty();
		[LevelEditor] public bool DestroyOnInteract = true;
	}
}
