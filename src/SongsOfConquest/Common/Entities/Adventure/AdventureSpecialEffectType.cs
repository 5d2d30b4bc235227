/*
 * Names the special effects; None comes first and is the default.
 */
namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum AdventureSpecialEffectType
	{
		None,
		AppearExplosion,
		Smoke,
	}
}
