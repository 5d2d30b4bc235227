using System;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The team that owns a map entity when the game starts.
	/// </summary>
	[Serializable]
	public class StartingTeamInfo
	{
		/// <summary>
		/// None until set: the enum's first value, which the player count, the start positions and
		/// the minimap preview all leave out.
		/// </summary>
		public StartingTeamType Team = StartingTeamType.None;

		/// <summary>
		/// The zero-based team index, or -1 when no player team owns the entity.
		/// </summary>
		public int GetTeamId()
		{
			return Team.GetTeamId();
		}
	}
}
