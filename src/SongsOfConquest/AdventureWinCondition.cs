/*
 * Lists the kinds of win condition a layout can name in WinConditions.
 */
namespace SongsOfConquest
{
	public enum AdventureWinCondition
	{
		Custom,
		DestroyEnemyTemples,
		CollectArtifacts,
		FightOrFlight,
	}
}
