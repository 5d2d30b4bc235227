using System;

namespace SongsOfConquest
{
	/// <summary>
	/// A float range.
	/// </summary>
	[Serializable]
	public struct MinMaxFloat
	{
		[UnityEngine.SerializeField] private float _min;
		[UnityEngine.SerializeField] private float _max;

		public MinMaxFloat(float min, float max)
		{
			_min = min;
			_max = max;
		}

		/// <summary>
		/// Setting min above max raises max to it.
		/// </summary>
		public float min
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
		public float max
		{
			get => _max;
			set
			{
				_max = value;
				_min = Math.Min(_min, value);
			}
		}

		public override string ToString() => $"{_min}-{_max}";
	}
}
