/*
 * Names the spawn point kinds; StartingSpawnpoint is the default value.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum CommanderSpawnPointType
	{
		StartingSpawnpoint,
		TriggeredSpawnpoint,
	}
}
