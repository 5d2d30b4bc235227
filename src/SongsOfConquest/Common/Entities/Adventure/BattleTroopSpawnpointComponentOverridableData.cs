using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Which side's troops spawn here in battle.
	/// </summary>
	[Serializable]
	public class BattleTroopSpawnpointComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public TroopSpawnPointType Type;
	}
}
