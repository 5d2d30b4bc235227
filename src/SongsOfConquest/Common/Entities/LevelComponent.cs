using System;
using SongsOfConquest.Common.Map;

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
