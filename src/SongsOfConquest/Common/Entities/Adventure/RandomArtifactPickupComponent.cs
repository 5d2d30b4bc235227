using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// An artifact drawn at random when the game starts.
	/// </summary>
	[Serializable]
	public class RandomArtifactPickupComponent : AbstractStaticDataComponentBlueprint<RandomArtifactPickupComponentStaticData>
	{
	}
}
