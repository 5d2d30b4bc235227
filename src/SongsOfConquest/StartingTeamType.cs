/*
 * Eight numbered starting teams, plus None, Neutral and NoneSelected values.
 */
namespace SongsOfConquest
{
	public enum StartingTeamType
	{
		None = 0,
		Team1 = 1,
		Team2 = 2,
		Team3 = 3,
		Team4 = 4,
		Team5 = 5,
		Team6 = 6,
		Team7 = 7,
		Team8 = 8,
		Neutral = 9,
		NoneSelected = 10,
	}
}
