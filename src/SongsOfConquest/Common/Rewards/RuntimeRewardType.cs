/*
 * Kinds of reward; the rendered text starts with the member name.
 */
namespace SongsOfConquest.Common.Rewards
{
	public enum RuntimeRewardType
	{
		Resource,
		Troops,
		Experience,
		Artifact,
		Skill,
		RandomTroopInFaction,
		RandomArtifact,
		StoryObjective,
	}
}
