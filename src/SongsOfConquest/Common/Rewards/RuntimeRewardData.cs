/*
 * Describes one reward; RewardType decides which payload field counts, and every payload starts
 * non-null. ExtractReward wraps this same object, not a copy, so later edits show through the
 * container.
 */
using System;

namespace SongsOfConquest.Common.Rewards
{
	/// <summary>
	/// One reward; the fields of its type are used.
	/// </summary>
	[Serializable]
	public class RuntimeRewardData
	{
		public RuntimeRewardType RewardType;
		public Resource Resource = new Resource();
		public int Amount;
		public RandomTroopInFactionRewardData RandomTroopInFactionReward = new RandomTroopInFactionRewardData();
		public RandomArtifactRewardData RandomArtifact = new RandomArtifactRewardData();
		public StoryObjectiveData StoryObjective = new StoryObjectiveData();

		public RuntimeRewardDataContainer ExtractReward(int seed) => new RuntimeRewardDataContainer(this);
	}
}
