/*
 * Names the artifact categories; Any comes first and is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ArtifactCategory
	{
		Any,
		Weapon,
		Armor,
		Trinket,
		Tome,
	}
}
