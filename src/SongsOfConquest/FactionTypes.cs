/*
 * Factions with explicit numbers; None is -1 and Neutral is 0.
 */
namespace SongsOfConquest
{
	public enum FactionTypes
	{
		None = -1,
		Neutral = 0,
		Arleon = 1,
		Loth = 2,
		Barya = 3,
		Rana = 4,
		WildHorde = 5,
		Invalid = 98,
	}
}
