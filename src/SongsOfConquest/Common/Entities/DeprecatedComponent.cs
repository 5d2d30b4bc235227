using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Marks a map entity that is kept only so old maps still load; it is not offered for new
	/// placements.
	/// </summary>
	[Serializable]
	public class DeprecatedComponent : AbstractMapEntityComponentBlueprint
	{
	}
}
