using System;

namespace SongsOfConquest
{
	/// <summary>
	/// A header text drawn above the field in the property panel.
	/// </summary>
	[Serializable]
	public class LevelEditorHeaderAttribute : Attribute
	{
		public string HeaderKey { get; }

		public LevelEditorHeaderAttribute(string headerKey)
		{
			HeaderKey = headerKey;
		}
	}
}
