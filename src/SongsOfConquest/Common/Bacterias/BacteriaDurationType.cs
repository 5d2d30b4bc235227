/*
 * Names the duration kinds; INFINITE comes first and is the default.
 */
namespace SongsOfConquest.Common.Bacterias
{
	public enum BacteriaDurationType
	{
		INFINITE,
		TURNS,
		BATTLE,
	}
}
