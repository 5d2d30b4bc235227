namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// The team a running map entity belongs to.
	/// </summary>
	public interface ITeamComponent
	{
		int TeamId { get; }
	}
}
