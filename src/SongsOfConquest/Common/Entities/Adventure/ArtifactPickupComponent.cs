using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// An artifact that can be picked up.
	/// </summary>
	[Serializable]
	public class ArtifactPickupComponent : AbstractMapEntityComponentBlueprint<ArtifactPickupComponentOverridableData>
	{
	}
}
