// Stand-in contract of the adventure game session's troop list (the session Play starts does not run).
using System.Collections.Generic;

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// The troops of a running adventure game.
	/// </summary>
	public interface ITroopProvider
	{
		IEnumerable<ITroopState> Troops { get; }
	}
}
