using SongsOfConquest.Common.Gamestate.Facade;

namespace SongsOfConquest.Common.Battle.Facade
{
	/// <summary>
	/// The client side of a running battle.
	/// </summary>
	public interface IClientBattleFacade
	{
		ITeamStateCollection Teams { get; }
	}
}
