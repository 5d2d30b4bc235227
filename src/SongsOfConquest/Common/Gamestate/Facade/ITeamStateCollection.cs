using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.Common.Gamestate.Facade
{
	/// <summary>
	/// The teams of a running game by id.
	/// </summary>
	public interface ITeamStateCollection
	{
		ITeamState Get(int teamId);
	}
}
