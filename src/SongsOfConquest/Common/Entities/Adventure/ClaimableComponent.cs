using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A map entity a team can own.
	/// </summary>
	[Serializable]
	public class ClaimableComponent : AbstractMapEntityComponentBlueprint<ClaimableComponentOverridableData>
	{
	}
}
