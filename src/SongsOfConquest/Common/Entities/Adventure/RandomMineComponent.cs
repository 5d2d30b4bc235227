using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A mine of a resource drawn at random.
	/// </summary>
	[Serializable]
	public class RandomMineComponent : AbstractMapEntityComponentBlueprint<RandomMineComponentOverridableData>
	{
	}
}
