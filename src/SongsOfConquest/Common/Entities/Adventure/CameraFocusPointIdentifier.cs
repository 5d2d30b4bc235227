using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The identifier of a camera focus point: the point's name, or one of the fixed values
	/// None (no focus) and Wielder (the wielder who triggers the event).
	/// </summary>
	[Serializable]
	public class CameraFocusPointIdentifier
	{
		public static readonly CameraFocusPointIdentifier None = new CameraFocusPointIdentifier { reference = string.Empty };
		public static readonly CameraFocusPointIdentifier Wielder = new CameraFocusPointIdentifier { reference = "Wielder" };

		public string reference = string.Empty;
	}
}
