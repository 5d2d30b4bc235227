using System;

namespace SongsOfConquest
{
	/// <summary>
	/// Draws an integer MinMax field as a slider between the bounds.
	/// </summary>
	[Serializable]
	public class MinMaxSliderAttribute : Attribute
	{
		public int min;
		public int max;

		public MinMaxSliderAttribute(int min, int max)
		{
			this.min = min;
			this.max = max;
		}
	}
}
