using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The renderers a colour tint applies to.
	/// </summary>
	[Serializable]
	public class ColorTintSettings
	{
		/// <summary>
		/// Gives a sprite the tint colour.
		/// </summary>
		public void Setup(UnityEngine.Renderer renderer, ColorTintComponentOverridableData data)
		{
			if (renderer is UnityEngine.SpriteRenderer sprite)
			{
				sprite.color = data.Color;
			}
		}
	}
}
