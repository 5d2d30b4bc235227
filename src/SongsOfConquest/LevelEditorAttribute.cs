using System;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest
{
	/// <summary>
	/// Marks a field of component data as shown and editable in the level editor.
	/// </summary>
	[Serializable]
	public class LevelEditorAttribute : Attribute
	{
		public string LanguageKey { get; set; }
		public bool UnityEditorOnly { get; set; }
		public ContentProfileType ValidContentProfile { get; set; } = ContentProfileType.Released;

		public LevelEditorAttribute()
		{
		}

		public LevelEditorAttribute(string languageKey)
		{
			LanguageKey = languageKey;
		}
	}
}
