// Stand-in contract of the adventure game session's commander list (the session Play starts does not run).
using System.Collections.Generic;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// The commanders of a running adventure game.
	/// </summary>
	public interface ICommanderProvider
	{
		IEnumerable<ICommanderState> Commanders { get; }
	}
}
