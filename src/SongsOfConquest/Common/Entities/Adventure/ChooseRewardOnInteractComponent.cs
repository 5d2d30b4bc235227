using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Offers a choice when interacted with.
	/// </summary>
	[Serializable]
	public class ChooseRewardOnInteractComponent : AbstractMapEntityComponentBlueprint<ChooseRewardOnInteractComponentOverridableData>
	{
	}
}
