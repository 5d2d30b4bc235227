/*
 * Names two artwork orientations: the default one, and one flipped along X.
 */
namespace SongsOfConquest
{
	public enum ArtworkDirection
	{
		Default,
		FlipX,
	}
}
