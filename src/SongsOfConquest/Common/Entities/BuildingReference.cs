using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A building by blueprint id.
	/// </summary>
	[Serializable]
	public class BuildingReference
	{
		public AdventureMapEntities Building;
	}
}
