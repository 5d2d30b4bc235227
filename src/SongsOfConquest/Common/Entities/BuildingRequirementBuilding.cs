using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A building required before another can be built.
	/// </summary>
	[Serializable]
	public class BuildingRequirementBuilding
	{
		public AdventureMapEntities Building;
	}
}
