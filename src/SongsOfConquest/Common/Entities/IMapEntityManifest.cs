using System.Collections.Generic;
using Fennelia.GameConfig;
using SongsOfConquest.Client.Settings;

namespace SongsOfConquest.Common.Entities
{
	/// <summary>
	/// All map entity blueprints of the game, by id and by category.
	/// </summary>
	public interface IMapEntityManifest
	{
		bool ContainsBlueprint(ushort id);

		IMapEntityBlueprint GetBlueprint(ushort id);

		List<IMapEntityBlueprint> GetAllBlueprints(MapEntityCategory category);

		/// <summary>
		/// The blueprints of an editor category that the content profile includes.
		/// </summary>
		IEnumerable<IMapEntityBlueprint> GetAllBlueprints(MapEntityEditorCategory category, IGameConfig gameConfig, ContentProfileType contentProfile);

		/// <summary>
		/// The editor categories that hold at least one blueprint the content profile includes, in
		/// declaration order.
		/// </summary>
		IEnumerable<MapEntityEditorCategory> GetAllValidEditorCategories(IGameConfig gameConfig, ContentProfileType contentProfile);

		/// <summary>
		/// The categories that hold at least one blueprint available in the content profile, in
		/// declaration order.
		/// </summary>
		IEnumerable<MapEntityCategory> GetAllValidCategories(IGameConfig gameConfig, ContentProfileType contentProfile);
	}
}
