using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Walls a town can build around itself.
	/// </summary>
	[Serializable]
	public class WallsComponent : AbstractMapEntityComponentBlueprint<WallsComponentOverridableData>
	{
	}
}
