using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Changes the atmosphere around the entity.
	/// </summary>
	[Serializable]
	public class AtmosphereComponent : AbstractMapEntityComponentBlueprint<AtmosphereComponentOverridableData>
	{
	}
}
