using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A factor applied to a map entity value. It counts only when overrideDefaultValue is set;
	/// otherwise the game's default applies.
	/// </summary>
	[Serializable]
	public struct MapEntityMultiplier
	{
		public bool overrideDefaultValue;
		public float value;

		public MapEntityMultiplier(float value)
		{
			overrideDefaultValue = false;
			this.value = value;
		}

		/// <summary>
		/// The smallest factor the editor offers.
		/// </summary>
		public float MinValue => 0f;

		/// <summary>
		/// The largest factor the editor offers.
		/// </summary>
		public float MaxValue => 3f;
	}
}
