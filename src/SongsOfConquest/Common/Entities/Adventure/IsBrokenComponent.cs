using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A broken map entity that can be repaired.
	/// </summary>
	[Serializable]
	public class IsBrokenComponent : AbstractMapEntityComponentBlueprint<IsBrokenComponentOverridableData>
	{
	}
}
