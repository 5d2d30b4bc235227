using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The starting level of a building.
	/// </summary>
	[Serializable]
	public class LevelComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public int Level = 1;
	}
}
