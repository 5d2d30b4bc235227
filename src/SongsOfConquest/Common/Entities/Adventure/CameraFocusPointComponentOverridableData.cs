using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A named point the camera can be moved to.
	/// </summary>
	[Serializable]
	public class CameraFocusPointComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public string Name = string.Empty;
		[LevelEditor] public CameraFocusPointType Type;
	}
}
