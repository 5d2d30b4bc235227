/*
 * Lists the skill kinds; None, being first, is the default value.
 */
namespace SongsOfConquest
{
	public enum SkillTypes
	{
		None,
		Swordsmanship,
		Archery,
		Leadership,
		Logistics,
		Spellcraft,
		Scouting,
		Economy,
		Defense,
	}
}
