/*
 * A Unity asset that serves map entity blueprints by id or category from one JSON data file. The
 * file is read lazily on the first lookup and indexed by id into a dictionary kept for the asset's
 * lifetime, so Create must set the file name before any lookup; a later change to the name is not
 * picked up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.GameConfig;
using SongsOfConquest.Client.Settings;
using UnityEngine;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The map entity blueprints of the shipped data (Data/AdventureMapEntities.json or Data/BattleMapEntities.json).
	/// </summary>
	public class MapEntityManifest : ScriptableObject, IMapEntityManifest
	{
		public const string AdventureDataFile = "AdventureMapEntities.json";
		public const string BattleDataFile = "BattleMapEntities.json";

		[Serializable]
		public class ManifestData
		{
			public List<MapEntityBlueprint> Blueprints = new List<MapEntityBlueprint>();
		}

		/// <summary>
		/// The data file under Data/ this manifest reads; a blank manifest reads the adventure one.
		/// </summary>
		[SerializeField] private string _dataFile = AdventureDataFile;

		private Dictionary<ushort, IMapEntityBlueprint> _loaded;

		/// <summary>
		/// Grouping by id keeps the first blueprint in file order where a plain ToDictionary would
		/// throw; e.g. two entries with id 7 leave only the earlier one.
		/// </summary>
		private Dictionary<ushort, IMapEntityBlueprint> _blueprints => _loaded ??= ContentJson.Load<ManifestData>(_dataFile).Blueprints
			.GroupBy(x => x.Id)
			.ToDictionary(x => x.Key, x => (IMapEntityBlueprint)x.First());

		/// <summary>
		/// A manifest of the given data file, the way the installers' manifest assets are made.
		/// </summary>
		public static MapEntityManifest Create(string dataFile)
		{
			var manifest = ScriptableObject.CreateInstance<MapEntityManifest>();
			manifest._dataFile = dataFile;
			return manifest;
		}

		public bool ContainsBlueprint(ushort id) => _blueprints.ContainsKey(id);

		public IMapEntityBlueprint GetBlueprint(ushort id)
		{
			if (!_blueprints.TryGetValue(id, out IMapEntityBlueprint blueprint))
			{
				// Unlike ContainsBlueprint, an unknown id throws instead of returning false or
				// null.
				throw new KeyNotFoundException($"No map entity blueprint with id {id}");
			}

			return blueprint;
		}

		public List<IMapEntityBlueprint> GetAllBlueprints(MapEntityCategory category) => _blueprints.Values.Where(x => x.Category == category).ToList();

		public IEnumerable<IMapEntityBlueprint> GetAllBlueprints(MapEntityEditorCategory category, IGameConfig gameConfig, ContentProfileType contentProfile)
		{
			return _blueprints.Values.Where(x => x.EditorCategory == category && ContentProfileExtensions.IsIncludedInProfile(contentProfile, x.ContentProfile));
		}

		public IEnumerable<MapEntityEditorCategory> GetAllValidEditorCategories(IGameConfig gameConfig, ContentProfileType contentProfile)
		{
			// Walks the enum in declaration order and keeps the categories that have at least one
			// blueprint in the profile.
			return ((MapEntityEditorCategory[])Enum.GetValues(typeof(MapEntityEditorCategory)))
				.Where(category => GetAllBlueprints(category, gameConfig, contentProfile).Any());
		}

		public IEnumerable<MapEntityCategory> GetAllValidCategories(IGameConfig gameConfig, ContentProfileType contentProfile)
		{
			return ((MapEntityCategory[])Enum.GetValues(typeof(MapEntityCategory)))
				.Where(category => _blueprints.Values.Any(x => x.Category == category && x.IsAvailable(gameConfig, contentProfile)));
		}
	}
}
