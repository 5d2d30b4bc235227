// Replacement for the maker's framework per-layer map access: reads and writes the game's current map through its map manager.
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace Fennelia.Cartography
{
    public class CartographyMap : ICartographyMap
    {
        private readonly IMapManager _mapManager;
        private readonly IMapProvider _mapProvider;

        public CartographyMap(IMapManager mapManager, IMapProvider mapProvider)
        {
            _mapManager = mapManager;
            _mapProvider = mapProvider;
        }

        public int Width => _mapProvider.GetMap().Metadata.Size.x;
        public int Height => _mapProvider.GetMap().Metadata.Size.y;

        public byte GetTheme(Vector2Int point) => _mapManager.GetTheme(point);
        public byte GetType(Vector2Int point) => _mapManager.GetType(point);
        public byte GetElevation(Vector2Int point) => _mapManager.GetElevation(point);
        public byte GetDecoration(Vector2Int point) => _mapManager.GetDecoration(point);
        public byte GetEffect(Vector2Int point) => _mapManager.GetEffect(point);
        public byte GetWater(Vector2Int point) => _mapManager.GetWater(point);
        public byte GetStandaloneDecoration(Vector2Int point) => _mapManager.GetStandaloneDecoration(point);
        public byte GetVariation(Vector2Int point) => _mapManager.GetVariation(point);
        public byte GetRoad(Vector2Int point) => _mapManager.GetRoad(point);

        public void SetTheme(Vector2Int point, byte value) => _mapManager.SetTheme(point, value);
        public void SetType(Vector2Int point, byte value) => _mapManager.SetType(point, value);
        public void SetElevation(Vector2Int point, byte value) => _mapManager.SetElevation(point, value);
        public void SetDecoration(Vector2Int point, byte value) => _mapManager.SetDecoration(point, value);
        public void SetEffect(Vector2Int point, byte value) => _mapManager.SetEffect(point, value);
        public void SetWater(Vector2Int point, byte value) => _mapManager.SetWater(point, value);
        public void SetStandaloneDecoration(Vector2Int point, byte value) => _mapManager.SetStandaloneDecoration(point, value);
        public void SetRoad(Vector2Int point, byte value) => _mapManager.SetRoad(point, value);

        /// <summary>
        /// The map manager only steps variations, so the step from the current value is applied.
        /// </summary>
        public void SetVariation(Vector2Int point, byte value)
        {
            int step = value - _mapManager.GetVariation(point);
            if (step != 0)
            {
                _mapManager.AddToVariation(point, step);
            }
        }

        public void Apply(bool notify) => _mapManager.Apply(notify);
    }
}
