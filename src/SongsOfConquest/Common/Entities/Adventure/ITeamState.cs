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
