using System;
using System.Collections.Generic;
using System.Linq;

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
