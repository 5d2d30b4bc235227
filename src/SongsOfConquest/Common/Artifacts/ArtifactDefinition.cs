using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.Common.Artifacts
{
	/// <summary>
	/// An artifact read from Data/Artifacts.json.
	/// </summary>
	[Serializable]
	public class ArtifactDefinition
	{
		public ArtifactTypes Type;
		public string NameKey;
		public ArtifactTier Tier;
		public ArtifactCategory Category;
	}
}
