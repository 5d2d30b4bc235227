using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A teleport node.
	/// </summary>
	[Serializable]
	public class TeleportNodeComponent : AbstractMapEntityComponentBlueprint<TeleportNodeComponentOverridableData>
	{
	}
}
