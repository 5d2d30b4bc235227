using System;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// Which special entries a troop field offers.
	/// </summary>
	[Serializable]
	public class TroopReferenceAttribute : Attribute
	{
		public bool ShowRandom { get; set; } = true;
		public bool ShowSize { get; set; } = true;
	}
}
