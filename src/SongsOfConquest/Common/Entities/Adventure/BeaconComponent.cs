using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Reveals the area around it.
	/// </summary>
	[Serializable]
	public class BeaconComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
