using System;
using System.Linq;

namespace SongsOfConquest.Common.Gamestate
{
	/// <summary>
	/// Every team colour except the special ones.
	/// </summary>
	[Serializable]
	public class TeamColorManifest : ITeamColorManifest
	{
		public int[] GetOwnedTeamColors() => ((TeamColor[])Enum.GetValues(typeof(TeamColor))).Where(x => x != TeamColor.None && x != TeamColor.Neutral && x != TeamColor.NotSelected).Select(x => x.GetTeamColorIndex()).ToArray();
	}
}
