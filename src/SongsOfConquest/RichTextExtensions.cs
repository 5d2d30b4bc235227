using UnityEngine;

namespace SongsOfConquest
{
	/// <summary>
	/// Rich text markup for texts shown in text fields and tooltips.
	/// </summary>
	public static class RichTextExtensions
	{
		/// <summary>
		/// The text wrapped in a colour tag, e.g. "&lt;color=#FF0000FF&gt;text&lt;/color&gt;".
		/// </summary>
		public static string Color(this string text, Color color)
		{
			string alpha = Mathf.RoundToInt(Mathf.Clamp01(color.a) * 255f).ToString("X2");
			return "<color=#" + ColorUtility.ToHtmlStringRGB(color) + alpha + ">" + text + "</color>";
		}
	}
}
