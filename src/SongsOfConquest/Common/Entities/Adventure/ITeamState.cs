using System;
using System.Collections.Generic;
using System.Linq;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A team of a running game.
	/// </summary>
	public interface ITeamState
	{
		int FactionIndex { get; }
	}
}
