using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The ambient sound played around the entity.
	/// </summary>
	[Serializable]
	public class AmbientAudioComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string AudioKey = string.Empty;
	}
}
