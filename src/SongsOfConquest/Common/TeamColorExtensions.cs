namespace SongsOfConquest.Common
{
	/// <summary>
	/// Colour indices of the team colours: the colour rows are numbered from 0, Red first, so a
	/// colour's index is its enum value minus one.
	/// </summary>
	public static class TeamColorExtensions
	{
		/// <summary>
		/// The colour row of the colour; None and NotSelected name no row and give fallbackIndex.
		/// </summary>
		public static int GetTeamColorIndex(this TeamColor color, int fallbackIndex = 0)
		{
			if (color == TeamColor.None || color == TeamColor.NotSelected)
			{
				return fallbackIndex;
			}

			return (int)color - 1;
		}
	}
}
