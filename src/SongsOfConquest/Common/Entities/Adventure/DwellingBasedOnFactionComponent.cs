using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A faction dwelling.
	/// </summary>
	[Serializable]
	public class DwellingBasedOnFactionComponent : AbstractMapEntityComponentBlueprint<DwellingBasedOnFactionComponentOverridableData>
	{
	}
}
