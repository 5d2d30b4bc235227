using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A building required before another can be built.
	/// </summary>
	[Serializable]
	public class BuildingRequirementBuilding
	{
	}
}
