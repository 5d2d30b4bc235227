using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Details;
using UnityEngine;

namespace SongsOfConquest.Common.Artifacts
{
	/// <summary>
	/// The artifacts of Data/Artifacts.json. Artifacts have no art here: each prefab is a blank prefab asset.
	/// </summary>
	[Serializable]
	public class ArtifactLookup : IArtifactLookup
	{
		[Serializable]
		public class ArtifactData
		{
			public List<ArtifactDefinition> Artifacts = new List<ArtifactDefinition>();
		}

		private readonly List<ArtifactDefinition> _artifacts = ContentJson.Load<ArtifactData>("Artifacts.json").Artifacts;
		private readonly Dictionary<ArtifactTypes, GameObject> _prefabs = new Dictionary<ArtifactTypes, GameObject>();
		private readonly Common.Localization.ILocalizationHandler _localization;

		public ArtifactLookup(Common.Localization.ILocalizationHandler localization)
		{
			_localization = localization;
		}

		public string GetLocalizationNameKey(ArtifactTypes type) => _artifacts.FirstOrDefault(x => x.Type == type)?.NameKey ?? $"Artifacts/{type}/Name";

		public string GetLocalizedName(ArtifactTypes type) => _localization.TryGetText(GetLocalizationNameKey(type), type.ToString());

		/// <summary>
		/// The artifact's name and description; none for a type the data does not hold.
		/// </summary>
		public IDetails GetDetails(ArtifactTypes type, object state) => IsAvailable(type) ? new PlainTextDetails { TitleKey = GetLocalizationNameKey(type), TextKey = $"Artifacts/{type}/Description" } : null;

		public GameObject GetPrefab(ArtifactTypes type)
		{
			if (!_prefabs.TryGetValue(type, out GameObject prefab) || prefab == null)
			{
				prefab = EngineHost.CreatePrefab($"Artifact {type} (blank prefab)");
				_prefabs[type] = prefab;
			}

			return prefab;
		}

		/// <summary>
		/// An artifact of the tier and category (Any matches every category), chosen by the seed.
		/// </summary>
		public ArtifactTypes GetRandom(int seed, ArtifactTier tier, ArtifactCategory category)
		{
			var candidates = _artifacts.Where(x => x.Tier == tier && (category == ArtifactCategory.Any || x.Category == category)).ToList();

			if (candidates.Count == 0)
			{
				return ArtifactTypes.None;
			}

			return candidates[Math.Abs(seed) % candidates.Count].Type;
		}

		public Color GetPowerLevelColor(ArtifactTypes type)
		{
			switch (_artifacts.FirstOrDefault(x => x.Type == type)?.Tier)
			{
				case ArtifactTier.Minor: return new Color(0.4f, 0.8f, 0.4f, 1f);
				case ArtifactTier.Major: return new Color(0.3f, 0.5f, 1f, 1f);
				case ArtifactTier.Relic: return new Color(0.8f, 0.4f, 1f, 1f);
				default: return Color.white;
			}
		}

		public bool IsAvailable(ArtifactTypes type) => _artifacts.Any(x => x.Type == type);
	}
}
