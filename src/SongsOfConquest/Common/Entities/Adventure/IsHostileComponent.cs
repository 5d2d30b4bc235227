using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A hostile army standing on the map.
	/// </summary>
	[Serializable]
	public class IsHostileComponent : AbstractMapEntityComponentBlueprint<IsHostileComponentOverridableData>
	{
	}
}
