/*
 * Names the resource kinds; Gold comes first and is the default value.
 */
namespace SongsOfConquest.Common.Economy
{
	public enum ResourceType
	{
		Gold,
		Wood,
		Stone,
		Glimmerweave,
		AncientAmber,
		CelestialOre,
		Metal,
		Water,
		Gas,
		Diamond,
		Bauxite,
	}
}
