/*
 * Represents one map entity blueprint as read from data, keeping its component entries as raw JSON
 * until they are first needed. The first access to AllComponents turns each entry into an object
 * of the component class named by its "Type" value and caches the array. All typed lookups scan
 * that cached array in data order, so the order of entries decides which match is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// A map entity blueprint read from the blueprint data. Each component entry names its
	/// component class in "Type"; the other values fill that component's fields.
	/// </summary>
	[Serializable]
	public class MapEntityBlueprint : IMapEntityBlueprint
	{
		public ushort Id { get; set; }
		public string NameKey { get; set; }
		public string DescriptionKey { get; set; }
		public MapEntityCategory Category { get; set; }
		public MapEntityEditorCategory EditorCategory { get; set; }
		public ContentProfileType ContentProfile { get; set; } = ContentProfileType.Released;
		public bool AllowToBeDrawnOnTopOfDecorations { get; set; }
		public List<SerializableBacteriaDef> BacteriaDefinitions { get; set; } = new List<SerializableBacteriaDef>();

		/// <summary>
		/// The component entries as written in the data.
		/// </summary>
		public List<JObject> Components { get; set; } = new List<JObject>();

		private IMapEntityComponentBlueprint[] _components;

		/// <summary>
		/// Built once on first access; changes made to Components after that are not reflected.
		/// </summary>
		public IEnumerable<IMapEntityComponentBlueprint> AllComponents => _components ??= BuildComponents();

		public bool IsAvailable(Fennelia.GameConfig.IGameConfig gameConfig, ContentProfileType contentProfile) => ContentProfileExtensions.IsIncludedInProfile(contentProfile, ContentProfile);

		public bool HasComponentBlueprint<T>() where T : class, IMapEntityComponentBlueprint => GetComponentBlueprint<T>() != null;

		/// <summary>
		/// Returns the first component assignable to T, so asking for a base type can match a
		/// derived component; null when none is present.
		/// </summary>
		public T GetComponentBlueprint<T>() where T : class, IMapEntityComponentBlueprint => AllComponents.OfType<T>().FirstOrDefault();

		public bool TryGetComponentBlueprint<T>(out T component) where T : class, IMapEntityComponentBlueprint
		{
			component = GetComponentBlueprint<T>();
			return component != null;
		}

		public TData TryCreateOverridableData<TComponent, TData>()
			where TComponent : class, IMapEntityComponentBlueprint
			where TData : class, IMapEntityComponentOverridableData
		{
			// Null both when the component is absent and when its overridable data is not a TData.
			return GetComponentBlueprint<TComponent>()?.CreateOverridableData() as TData;
		}

		private IMapEntityComponentBlueprint[] BuildComponents()
		{
			var components = new List<IMapEntityComponentBlueprint>();

			// A null Components list yields an empty component array rather than failing.
			foreach (JObject entry in Components ?? new List<JObject>())
			{
				string typeName = entry.Value<string>("Type");
				Type type = ContentJson.FindType<IMapEntityComponentBlueprint>(typeName);

				// An unknown type name is logged and skipped so the remaining components of the
				// blueprint still load.
				if (type == null)
				{
					UnityEngine.Debug.LogWarning($"Blueprint {Id} names an unknown component {typeName}");
					continue;
				}

				// The entry is cloned before "Type" is removed, so the stored JSON keeps its type
				// name and can be converted again.
				var copy = (JObject)entry.DeepClone();
				copy.Remove("Type");
				components.Add((IMapEntityComponentBlueprint)copy.ToObject(type, ContentJson.Serializer));
			}

			return components.ToArray();
		}
	}
}
