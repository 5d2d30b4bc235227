using System;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Artifacts;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The artifact of the older artifact component.
	/// </summary>
	[Serializable]
	public class IsArtifactComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public ArtifactTypes Artifact;
	}
}
