using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Draws a float MinMax field as a slider between the bounds.
	/// </summary>
	[Serializable]
	public class MinMaxSliderFloatAttribute : Attribute
	{
		public float min;
		public float max;

		public MinMaxSliderFloatAttribute(float min, float max)
		{
			this.min = min;
			this.max = max;
		}
	}
}
