/*
 * Names the artifact tiers, declared as Minor, Major, Relic; Minor is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ArtifactTier
	{
		Minor,
		Major,
		Relic,
	}
}
