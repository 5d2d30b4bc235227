using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A building shown as the version of the faction it belongs to.
	/// </summary>
	[Serializable]
	public class BasedOnFactionComponent : AbstractMapEntityComponentBlueprint<BasedOnFactionComponentOverridableData>
	{
	}
}
