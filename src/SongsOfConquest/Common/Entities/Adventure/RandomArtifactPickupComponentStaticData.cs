using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The tier and category a random artifact is drawn from.
	/// </summary>
	[Serializable]
	public class RandomArtifactPickupComponentStaticData
	{
		public ArtifactTier Tier;
		public ArtifactCategory Category;
	}
}
