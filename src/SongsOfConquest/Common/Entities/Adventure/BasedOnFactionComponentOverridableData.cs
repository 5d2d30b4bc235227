using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// Which faction's version of a building is shown, and at which level.
	/// </summary>
	[Serializable]
	public class BasedOnFactionComponentOverridableData : IMapEntityComponentOverridableData
	{
		[LevelEditor] public BasedOnFactionComponentType Type;
		[LevelEditor] public StartingTeamInfo StartingTeam = new StartingTeamInfo();
		[LevelEditor] public int StartingLevel;
		public List<int> FactionBlueprintIds = new List<int>();

		/// <summary>
		/// The blueprint of the given faction's version; faction 1 is the first entry.
		/// </summary>
		public bool TryGetFactionBlueprintId(int factionIndex, out ushort blueprintId)
		{
			int index = factionIndex - 1;
			blueprintId = 0;

			if (FactionBlueprintIds == null || index < 0 || index >= FactionBlueprintIds.Count)
			{
				return false;
			}

			blueprintId = (ushort)FactionBlueprintIds[index];
			return true;
		}
	}
}
