/*
 * Names the two kinds; Ground comes first and is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum BasedOnFactionComponentType
	{
		Ground,
		StartingTeamType,
	}
}
