using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Plays ambient sound around the entity.
	/// </summary>
	[Serializable]
	public class AmbientAudioComponent : AbstractMapEntityComponentBlueprint<AmbientAudioComponentOverridableData>
	{
	}
}
