using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Dialogue;
using UnityEngine;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A building of a town.
	/// </summary>
	[Serializable]
	public class IsBuildingComponent : AbstractStaticDataComponentBlueprint<IsBuildingComponentStaticData>
	{
	}
}
