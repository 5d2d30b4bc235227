/*
 * Kinds of entity on a battle map, with fixed numbers; None is 0, the default value.
 */
namespace SongsOfConquest
{
	public enum BattleMapEntities
	{
		None = 0,
		TroopSpawnpointAttacker = 1,
		TroopSpawnpointDefender = 2,
		Rock = 10,
		Tree = 11,
		Wall = 12,
		Crate = 13,
	}
}
