using System;
using SongsOfConquest.Common.Map;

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
