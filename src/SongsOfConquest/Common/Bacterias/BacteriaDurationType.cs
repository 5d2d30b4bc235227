using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Details;

namespace SongsOfConquest.Common.Bacterias
{
	public enum BacteriaDurationType
	{
		INFINITE,
		TURNS,
		BATTLE,
	}
}
