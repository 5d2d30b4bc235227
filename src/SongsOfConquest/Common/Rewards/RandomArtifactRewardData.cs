using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.Common.Rewards
{
	/// <summary>
	/// A random artifact by category and tier.
	/// </summary>
	[Serializable]
	public class RandomArtifactRewardData
	{
		public ArtifactCategory Category;
		public ArtifactTier Tier;
	}
}
