using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Gives a map entity a level.
	/// </summary>
	[Serializable]
	public class LevelComponent : AbstractMapEntityComponentBlueprint<LevelComponentOverridableData>
	{
	}
}
