using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest
{
	public enum AdventureWinCondition
	{
		Custom,
		DestroyEnemyTemples,
		CollectArtifacts,
		FightOrFlight,
	}
}
