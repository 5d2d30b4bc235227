namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// The team colours players can own.
	/// </summary>
	public interface ITeamColorManifest
	{
		/// <summary>
		/// The colour indices (see TeamColorExtensions.GetTeamColorIndex) of the colours players can pick.
		/// </summary>
		int[] GetOwnedTeamColors();
	}
}
