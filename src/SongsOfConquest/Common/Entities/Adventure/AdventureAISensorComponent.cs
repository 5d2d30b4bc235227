using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// What the AI notices about the entity.
	/// </summary>
	[Serializable]
	public class AdventureAISensorComponent : AbstractMapEntityComponentBlueprint<AISensorComponentOverridableData>
	{
	}
}
