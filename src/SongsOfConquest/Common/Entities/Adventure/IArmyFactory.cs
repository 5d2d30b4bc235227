namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Builds armies of a running game.
	/// </summary>
	public interface IArmyFactory
	{
	}
}
