// Stand-in contract of the adventure game session's troop state (the session Play starts does not run).

namespace SongsOfConquest.Common.Gamestate.Unit
{
	/// <summary>
	/// A troop in a running adventure game; ParentId is the id of the commander that leads it.
	/// </summary>
	public interface ITroopState
	{
		int TeamId { get; }
		int ParentId { get; }
		TroopReference Reference { get; }
		TroopStats Stats { get; }
	}
}
