using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Details;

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
