using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Shows the field only while the named field or method has the given value.
	/// </summary>
	[Serializable]
	public class LevelEditorShowIfAttribute : Attribute
	{
		public string Condition { get; }
		public object Value { get; }

		public LevelEditorShowIfAttribute(string condition, object value = null)
		{
			Condition = condition;
			Value = value ?? true;
		}
	}
}
