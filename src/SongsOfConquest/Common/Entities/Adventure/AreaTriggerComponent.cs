using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// An area on the map that fires triggers.
	/// </summary>
	[Serializable]
	public class AreaTriggerComponent : AbstractMapEntityComponentBlueprint<AreaTriggerComponentOverridableData>
	{
	}
}
