using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ConvertCommanderType
	{
		Commanders,
		Troops,
		Structures,
	}
}
