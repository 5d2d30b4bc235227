/*
 * Sizes of a build site, numbered 1 to 3, so that a larger size has a larger value.
 */
namespace SongsOfConquest
{
	public enum BuildSiteSize
	{
		Small = 1,
		Medium = 2,
		Large = 3,
	}
}
