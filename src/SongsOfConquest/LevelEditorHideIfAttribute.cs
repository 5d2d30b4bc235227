using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Hides the field while the named field or method has the given value.
	/// </summary>
	[Serializable]
	public class LevelEditorHideIfAttribute : Attribute
	{
		public string Condition { get; }
		public object Value { get; }

		public LevelEditorHideIfAttribute(string condition, object value = null)
		{
			Condition = condition;
			Value = value ?? true;
		}
	}
}
