using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	public enum ConvertTownBuildingType
	{
		Town,
		Dwelling1,
		Dwelling2,
		Dwelling3,
		Marketplace,
		ResearchLarge,
	}
}
