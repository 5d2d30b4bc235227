using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common
{
	public enum TroopUpgradeType
	{
		Normal,
		Technology,
	}
}
