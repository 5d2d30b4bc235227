using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Colours the entity's art with a team colour.
	/// </summary>
	[Serializable]
	public class ColorIndexComponent : AbstractMapEntityComponentBlueprint<ColorIndexComponentOverridableData>
	{
	}
}
