// Replacement for the maker's framework cartography facade over the game's current map; draws no terrain, only the minimap texture.
using System;
using Fennelia.Utilities;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Zenject;

namespace Fennelia.Cartography
{
    /// <summary>
    /// Gives per-layer access to the current map and announces rebuilds (the map was replaced or
    /// reloaded) and updates (tiles were applied). The minimap has one pixel per tile.
    /// </summary>
    public class CartographyFacade : ICartographyFacade, IInitializable, IDisposable
    {
        private readonly IMapManager _mapManager;
        private readonly IMapProvider _mapProvider;
        private readonly CartographyData _data;

        public ICartographyMap Map { get; }
        public Action OnRebuilt { get; set; }
        public Action OnUpdated { get; set; }

        public CartographyFacade(IMapManager mapManager, IMapProvider mapProvider, CartographyData data)
        {
            _mapManager = mapManager;
            _mapProvider = mapProvider;
            _data = data;
            Map = new CartographyMap(mapManager, mapProvider);
        }

        public void Initialize()
        {
            _mapManager.OnChanged += HandleMapChanged;
            _mapProvider.OnMapReplaced += Reload;
        }

        public void Dispose()
        {
            _mapManager.OnChanged -= HandleMapChanged;
            _mapProvider.OnMapReplaced -= Reload;
        }

        private void HandleMapChanged(Vector2Int[] points)
        {
            OnUpdated?.Invoke();
        }

        public void Reload()
        {
            OnRebuilt?.Invoke();
        }

        /// <summary>
        /// Nothing is rendered, so every update is already done: raises OnUpdated and returns a
        /// completed promise.
        /// </summary>
        public Async ForceUpdate()
        {
            OnUpdated?.Invoke();
            var async = new Async();
            async.Complete();
            return async;
        }

        public Texture2D GenerateMinimap()
        {
            int width = Mathf.Max(1, Map.Width);
            int height = Mathf.Max(1, Map.Height);
            var texture = new Texture2D(width, height);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    texture.SetPixel(x, y, GetTileColor(new Vector2Int(x, y)));
                }
            }

            texture.Apply();
            return texture;
        }

        /// <summary>
        /// Water colours water tiles; other tiles take the tile type's colour tinted by the theme.
        /// Roads draw over the ground, decorations darken and elevation brightens.
        /// </summary>
        private Color GetTileColor(Vector2Int point)
        {
            CartographyData data = _data;
            byte water = Map.GetWater(point);
            if (water > 0)
            {
                return data.GetWaterColor(water);
            }

            Color color = data.GetTileTypeColor(Map.GetType(point));
            Color theme = data.GetThemeColor(Map.GetTheme(point));
            color = Color.Lerp(color, theme, 0.5f);

            if (Map.GetRoad(point) > 0)
            {
                color = data.GetRoadColor(Map.GetRoad(point));
            }
            else if (Map.GetDecoration(point) > 0 || Map.GetStandaloneDecoration(point) > 0)
            {
                color = Color.Lerp(color, Color.black, 0.2f);
            }

            float lift = Mathf.Min(0.4f, Map.GetElevation(point) * 0.05f);
            color = Color.Lerp(color, Color.white, lift);
            color.a = 1f;
            return color;
        }
    }
}
