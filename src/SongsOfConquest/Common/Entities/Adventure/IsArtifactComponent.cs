using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The older artifact pickup.
	/// </summary>
	[Serializable]
	public class IsArtifactComponent : AbstractMapEntityComponentBlueprint<IsArtifactComponentOverridableData>
	{
	}
}
