namespace SongsOfConquest.Common.Gamestate.Facade
{
	/// <summary>
	/// The client side of a running adventure game.
	/// </summary>
	public interface IClientAdventureFacade
	{
		ITeamStateCollection Teams { get; }
	}
}
