using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Writes roads and blocking tiles around a map entity.
	/// </summary>
	[Serializable]
	public class StampComponent : AbstractStaticDataComponentBlueprint<StampComponentStaticData>
	{
	}
}
