/*
 * Declares the queries for each artifact: localization key and name, details for a given state,
 * prefab, a seeded random pick by tier and category, power level colour, and availability.
 */
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Details;
using UnityEngine;

namespace SongsOfConquest.Common.Artifacts
{
	/// <summary>
	/// The artifacts of the game.
	/// </summary>
	public interface IArtifactLookup
	{
		string GetLocalizationNameKey(ArtifactTypes type);
		string GetLocalizedName(ArtifactTypes type);
		IDetails GetDetails(ArtifactTypes type, object state);
		GameObject GetPrefab(ArtifactTypes type);
		ArtifactTypes GetRandom(int seed, ArtifactTier tier, ArtifactCategory category);
		Color GetPowerLevelColor(ArtifactTypes type);
		bool IsAvailable(ArtifactTypes type);
	}
}
