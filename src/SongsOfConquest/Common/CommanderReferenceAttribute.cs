using System;

namespace SongsOfConquest.Common
{
	/// <summary>
	/// Which special entries a commander field offers.
	/// </summary>
	[Serializable]
	public class CommanderReferenceAttribute : Attribute
	{
		public bool ShowRandom { get; set; } = true;
	}
}
