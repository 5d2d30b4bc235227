/*
 * Research kinds; InvalidResearch is 0, so an unset value reads as invalid.
 */
namespace SongsOfConquest
{
	public enum ResearchTypes
	{
		InvalidResearch,
		ArleonMilitia,
		ArleonKnighthood,
		ArleonWizardry,
		LothNecromancy,
		LothDarkRituals,
		BaryaGunpowder,
		BaryaTrade,
		RanaSwamplore,
		RanaTotems,
	}
}
