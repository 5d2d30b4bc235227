using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Spawns a commander on the map.
	/// </summary>
	[Serializable]
	public class CommanderSpawnpointComponent : AbstractMapEntityComponentBlueprint<CommanderSpawnpointComponentOverridableData>
	{
	}
}
