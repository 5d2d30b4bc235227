using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Gives a reward when interacted with.
	/// </summary>
	[Serializable]
	public class RewardOnInteractComponent : AbstractMapEntityComponentBlueprint<RewardOnInteractComponentOverridableData>
	{
	}
}
