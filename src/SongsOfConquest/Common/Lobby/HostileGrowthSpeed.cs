/*
 * Three hostile growth speeds; Slow, not Normal, is the zero default.
 */
namespace SongsOfConquest.Common.Lobby
{
	public enum HostileGrowthSpeed
	{
		Slow,
		Normal,
		Fast,
	}
}
