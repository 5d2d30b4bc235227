using System.Collections.Generic;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// The definition of one kind of map entity: its id, name, categories and components.
	/// </summary>
	public interface IMapEntityBlueprint
	{
		ushort Id { get; }

		string NameKey { get; }

		string DescriptionKey { get; }

		MapEntityCategory Category { get; }

		MapEntityEditorCategory EditorCategory { get; }

		ContentProfileType ContentProfile { get; }

		/// <summary>
		/// Whether the blueprint is offered under the content profile.
		/// </summary>
		bool IsAvailable(Fennelia.GameConfig.IGameConfig gameConfig, ContentProfileType contentProfile);

		bool AllowToBeDrawnOnTopOfDecorations { get; }

		List<SerializableBacteriaDef> BacteriaDefinitions { get; }

		IEnumerable<IMapEntityComponentBlueprint> AllComponents { get; }

		bool HasComponentBlueprint<T>() where T : class, IMapEntityComponentBlueprint;

		/// <summary>
		/// The component of the given type, or null when the blueprint has none.
		/// </summary>
		T GetComponentBlueprint<T>() where T : class, IMapEntityComponentBlueprint;

		bool TryGetComponentBlueprint<T>(out T component) where T : class, IMapEntityComponentBlueprint;

		/// <summary>
		/// The component's default data, or null when the blueprint lacks the component or its
		/// data is of another type.
		/// </summary>
		TData TryCreateOverridableData<TComponent, TData>()
			where TComponent : class, IMapEntityComponentBlueprint
			where TData : class, IMapEntityComponentOverridableData;
	}
}
