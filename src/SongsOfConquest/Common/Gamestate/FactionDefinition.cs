using System;
using System.Collections.Generic;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Gamestate.Unit;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// A faction read from the faction data, with its units.
	/// </summary>
	[Serializable]
	public class FactionDefinition : IFactionDefinition
	{
		public int FactionIndex { get; set; }
		public string NameKey { get; set; }
		public ContentProfileType ContentProfile { get; set; } = ContentProfileType.Released;
		public List<UnitDefinition> Units { get; set; } = new List<UnitDefinition>();
	}
}
