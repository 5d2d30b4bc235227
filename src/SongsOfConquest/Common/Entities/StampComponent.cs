using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// Writes roads and blocking tiles around a map entity.
	/// </summary>
	[Serializable]
	public class StampComponent : AbstractStaticDataComponentBlueprint<StampComponentStaticData>
	{
	}
}
