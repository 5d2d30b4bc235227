/*
 * Creates the adventure and battle manifests once, when the object is constructed, and answers
 * blueprint queries from them. Enum values are cast to ushort ids, and the detail methods return
 * only the blueprint's name and description keys.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.Common.Details
{
	/// <summary>
	/// Loads the adventure and battle manifests of the shipped data.
	/// </summary>
	[Serializable]
	public class MapEntityManifestRetriever : IMapEntityManifestRetriever
	{
		public IMapEntityManifest Adventure { get; } = MapEntityManifest.Create(MapEntityManifest.AdventureDataFile);
		public IMapEntityManifest Battle { get; } = MapEntityManifest.Create(MapEntityManifest.BattleDataFile);

		public IMapEntityBlueprint GetAdventureBlueprint(AdventureMapEntities entity) => Adventure.GetBlueprint((ushort)entity);

		public IMapEntityBlueprint GetBattleBlueprint(BattleMapEntities entity) => Battle.GetBlueprint((ushort)entity);

		/// <summary>
		/// Takes the raw id instead of an enum value; the blueprint's name and description keys are
		/// the only data copied into the result.
		/// </summary>
		public BlueprintDetails GetAdventureDetailsFromBlueprint(ushort id, TeamResourcesState resources, List<ResearchTypes> research, List<BuildingRequirementBuilding> buildings, bool isOwned)
		{
			IMapEntityBlueprint blueprint = Adventure.GetBlueprint(id);
			return new BlueprintDetails(blueprint.NameKey, blueprint.DescriptionKey);
		}

		public BlueprintDetails GetBattleDetailsFromBlueprint(BattleMapEntities entity, BacteriaCasterInformation caster)
		{
			IMapEntityBlueprint blueprint = Battle.GetBlueprint((ushort)entity);
			return new BlueprintDetails(blueprint.NameKey, blueprint.DescriptionKey);
		}
	}
}
