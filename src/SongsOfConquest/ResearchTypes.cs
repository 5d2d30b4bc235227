using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;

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
