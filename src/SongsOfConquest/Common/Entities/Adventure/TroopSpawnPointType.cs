/*
 * Two kinds of troop spawn point, with Default as the zero value.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum TroopSpawnPointType
	{
		Default,
		Defending,
	}
}
