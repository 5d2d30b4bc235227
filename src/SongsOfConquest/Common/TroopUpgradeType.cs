/*
 * Upgrade level of a troop stack; Normal is the default value.
 */
namespace SongsOfConquest.Common
{
	public enum TroopUpgradeType
	{
		Normal,
		Technology,
	}
}
