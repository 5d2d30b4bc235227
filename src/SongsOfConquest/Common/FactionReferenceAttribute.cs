using System;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// Which special entries a faction field offers.
	/// </summary>
	[Serializable]
	public class FactionReferenceAttribute : Attribute
	{
		public bool ShowNone { get; set; } = true;
		public bool ShowRandom { get; set; } = true;
		public bool ShowNeutral { get; set; } = true;
	}
}
