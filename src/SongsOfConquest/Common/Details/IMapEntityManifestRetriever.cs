using System.Collections.Generic;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.Common.Details
{
	/// <summary>
	/// The adventure and battle map entity manifests, for lookups outside the editor's own context.
	/// </summary>
	public interface IMapEntityManifestRetriever
	{
		IMapEntityManifest Adventure { get; }
		IMapEntityBlueprint GetAdventureBlueprint(AdventureMapEntities entity);
		IMapEntityBlueprint GetBattleBlueprint(BattleMapEntities entity);
		BlueprintDetails GetAdventureDetailsFromBlueprint(ushort id, TeamResourcesState resources, List<ResearchTypes> research, List<BuildingRequirementBuilding> buildings, bool isOwned);
		BlueprintDetails GetBattleDetailsFromBlueprint(BattleMapEntities entity, BacteriaCasterInformation caster);
	}
}
