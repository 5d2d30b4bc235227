using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Who owns a claimable map entity at the start and how far it sees.
	/// </summary>
	[Serializable]
	public class ClaimableComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor]
		public string Identifier = string.Empty;
		[LevelEditor]
		public StartingTeamInfo StartingTeam = new StartingTeamInfo();
		[LevelEditor]
		public bool IsClaimedFromStart;
		[LevelEditor]
		public int ViewRadius = 3;
	}
}
