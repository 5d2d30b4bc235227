/*
 * Level-editor settings for a faction dwelling: the faction-based data plus multipliers for the
 * troop pool's starting size, growth and maximum and for cost, each constructed from 1 so a new
 * instance starts from that value.
 */
using System;

namespace SongsOfConquest.Common.Entities.Adventure
{
	/// <summary>
	/// A faction dwelling with multipliers on its troop pool.
	/// </summary>
	[Serializable]
	public class DwellingBasedOnFactionComponentOverridableData : BasedOnFactionComponentOverridableData
	{
		[LevelEditor] public MapEntityMultiplier SizeStartingMultiplier = new MapEntityMultiplier(1);
		[LevelEditor] public MapEntityMultiplier SizeIncreaseMultiplier = new MapEntityMultiplier(1);
		[LevelEditor] public MapEntityMultiplier SizeMaxMultiplier = new MapEntityMultiplier(1);
		[LevelEditor] public MapEntityMultiplier CostMultiplier = new MapEntityMultiplier(1);
	}
}
