using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The renderers a colour tint applies to.
	/// </summary>
	[Serializable]
	public class ColorTintSettings
	{
		public void Setup(UnityEngine.Renderer renderer, ColorTintComponentOverridableData data)
		{
		}
	}
}
