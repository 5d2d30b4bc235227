using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A point the camera can focus on.
	/// </summary>
	[Serializable]
	public class CameraFocusPointComponent : AbstractMapEntityComponentBlueprint<CameraFocusPointComponentOverridableData>
	{
	}
}
