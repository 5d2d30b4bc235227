using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Lobby
{
	public enum HostileGrowthSpeed
	{
		Slow,
		Normal,
		Fast,
	}
}
