using System;

namespace SongsOfConquest.Common.Artifacts
{
	/// <summary>
	/// An artifact by type.
	/// </summary>
	[Serializable]
	public struct ArtifactReference
	{
		public ArtifactTypes type;
	}
}
