/*
 * Declares what the level editor needs from rendering: painting terrain layers at tile points,
 * reading per-tile bytes back, converting between screen, tile and world positions, and building a
 * minimap texture. Through IMapChangeSubscriber it also receives map change notifications, and
 * OnLevelChanged is a callback that callers can set.
 */
using UnityEngine;
using SongsOfConquest.Common.Map;
using Fennelia.Cartography;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
	public interface IRenderLevelEditorFacade : IMapChangeSubscriber
	{
		System.Action OnLevelChanged { get; set; }
		Texture2D GenerateMinimap();
		/// <summary>
		/// Size defaults to 1 only for type, custom type, elevation, road and bridge drawing; theme
		/// drawing and the methods taking furtherVariations require it.
		/// </summary>
		void DrawTheme(Vector2Int point, int value, int size);
		void DrawType(Vector2Int point, int value, int size = 1);
		void DrawCustomType(Vector2Int point, int value, int size = 1);
		void DrawElevation(Vector2Int point, int value, int size = 1);
		void DrawDecoration(Vector2Int point, int value, int size, bool furtherVariations);
		void DrawEffect(Vector2Int point, int value, int size, bool furtherVariations);
		void DrawStandaloneDecoration(Vector2Int point, int value, int size, bool furtherVariations);
		void DrawRoad(Vector2Int point, int value, int size = 1);
		void DrawBridge(Vector2Int point, int value, int size = 1);
		void DrawWater(Vector2Int point, int value, int size, bool furtherVariations);
		
		void Refresh();
		Async ForceUpdate();
		/// <summary>
		/// Returns whether the screen position hit the map and gives the tile through hit; the
		/// object raycaster is off by default, unlike in GetTileAtMousePos.
		/// </summary>
		bool ScreenToWorldPoint(Vector2 screen, out Vector2Int hit, bool useObjectRaycaster = false);
		Vector2Int GetTileAtMousePos(bool useObjectRaycaster = true);
		Vector3 PointToWorld(Vector2Int point);
		void FurtherVariations(Vector2Int point, bool applyInstantly);

		ICartographyManifest manifest { get; }
		byte GetThemeAt(Vector2Int point);
		byte GetVariationAt(Vector2Int point);
		byte GetTypeAt(Vector2Int point);
		byte GetDecorationAt(Vector2Int point);
		byte GetElevationAt(Vector2Int point);
		bool CanUseDecorationBrush(int index);
		bool CanUseEffectBrush(int index);
		bool CanUseStandaloneDecorationBrush(int index);
		bool CanUseBridge(int index);
	}
}
