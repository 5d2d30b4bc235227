using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Keeps a field or enum value out of the level editor.
	/// </summary>
	[Serializable]
	public class LevelEditorHideAttribute : Attribute
	{
	}
}
