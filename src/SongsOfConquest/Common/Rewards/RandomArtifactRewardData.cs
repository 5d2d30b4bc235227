using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;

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
