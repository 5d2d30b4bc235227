using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A troop spawn point of a battle map.
	/// </summary>
	[Serializable]
	public class BattleTroopSpawnpointComponent : AbstractMapEntityComponentBlueprint<BattleTroopSpawnpointComponentOverridableData>
	{
	}
}
