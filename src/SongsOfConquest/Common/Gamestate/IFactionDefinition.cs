using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Gamestate.Unit;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// A faction.
	/// </summary>
	public interface IFactionDefinition
	{
		int FactionIndex { get; }
		string NameKey { get; }
		ContentProfileType ContentProfile { get; }
	}
}
