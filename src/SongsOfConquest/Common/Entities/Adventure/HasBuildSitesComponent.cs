using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A town with build sites.
	/// </summary>
	[Serializable]
	public class HasBuildSitesComponent : AbstractMapEntityComponentBlueprint<HasBuildSitesComponentOverridableData>
	{
	}
}
