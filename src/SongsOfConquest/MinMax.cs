using System;

namespace SongsOfConquest
{
	/// <summary>
	/// An integer range, both ends included.
	/// </summary>
	[Serializable]
	public struct MinMax
	{
		[UnityEngine.SerializeField] private int _min;
		[UnityEngine.SerializeField] private int _max;

		public MinMax(int min, int max)
		{
			_min = min;
			_max = max;
		}

		/// <summary>
		/// Setting min above max raises max to it.
		/// </summary>
		public int min
		{
			get => _min;
			set
			{
				_min = value;
				_max = Math.Max(_max, value);
			}
		}

		/// <summary>
		/// Setting max below min lowers min to it.
		/// </summary>
		public int max
		{
			get => _max;
			set
			{
				_max = value;
				_min = Math.Min(_min, value);
			}
		}

		/// <summary>
		/// A random value from min to max, both included, not rounded: MinMax(3, 10) gives 3.0 to 10.0.
		/// </summary>
		public float GetRandomValue() => UnityEngine.Random.Range((float)_min, _max);

		public override string ToString() => $"{_min}-{_max}";
	}
}
