/*
 * Names each Bacteria kind; None comes first and is the default.
 */
namespace SongsOfConquest.Common.Bacterias
{
	public enum BacteriaTypes
	{
		None,
		Blessed,
		Cursed,
		Hasted,
		Slowed,
		Inspired,
	}
}
