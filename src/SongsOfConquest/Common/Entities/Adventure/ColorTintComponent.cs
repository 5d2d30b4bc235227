using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Tints the entity's art.
	/// </summary>
	[Serializable]
	public class ColorTintComponent : AbstractMapEntityComponentBlueprint<ColorTintComponentOverridableData>
	{
	}
}
