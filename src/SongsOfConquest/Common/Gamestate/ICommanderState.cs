// Stand-in contract of the adventure game session's commander state (the session Play starts does not run).
using SongsOfConquest.Common.Gamestate.Commander;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// A commander in a running adventure game.
	/// </summary>
	public interface ICommanderState
	{
		int Id { get; }
		int TeamId { get; }
		int DefinitionFactionIndex { get; }
		CommanderStats Stats { get; }
	}
}
