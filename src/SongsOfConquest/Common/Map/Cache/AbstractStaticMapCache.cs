using System;
using Fennelia.Cartography;
using UnityEngine;

namespace SongsOfConquest.Common.Map.Cache
{
    /// <summary>
    /// What the tile layers alone say about each tile, taken from the map when the cache is
    /// reset. TravelCost is positive infinity on water without a bridge and on decorated tiles,
    /// 0.5 on adventure roads and 1 elsewhere; points outside the map are infinite.
    /// </summary>
    public abstract class AbstractStaticMapCache : IResetableCache, IDisposable
    {
        private readonly TravelCostCache _travelCost;

        /// <summary>
        /// The travel costs follow the live map's size, so the manifest, size and converter are not kept.
        /// </summary>
        protected AbstractStaticMapCache(ICartographyManifest manifest, Vector2Int size, ICartographyConverter converter)
        {
            _travelCost = new TravelCostCache(this);
        }

        protected abstract MapFormat Map { get; }
        protected abstract bool IsBattle { get; }

        public IMapPositionCacheItem<float> TravelCost => _travelCost;

        public void SetMapSize(Vector2Int size)
        {
            _travelCost.Clear();
        }

        public void Reset()
        {
            _travelCost.Clear();
        }

        public void Dispose()
        {
            _travelCost.Clear();
        }

        private float ComputeTravelCost(MapFormat map, int index)
        {
            MapFormat.MapContents contents = map.Contents;

            if (At(contents.WaterArray, index) != 0 && At(contents.BridgesArray, index) == 0)
            {
                return float.PositiveInfinity;
            }

            if (At(contents.DecorationsArray, index) != 0 || At(contents.StandaloneDecorationsArray, index) != 0)
            {
                return float.PositiveInfinity;
            }

            if (!IsBattle && At(contents.RoadsArray, index) != 0)
            {
                return 0.5f;
            }

            return 1f;
        }

        private static byte At(byte[] layer, int index)
        {
            return layer != null && index < layer.Length ? layer[index] : (byte)0;
        }

        private class TravelCostCache : IMapPositionCacheItem<float>
        {
            private readonly AbstractStaticMapCache _owner;
            private float[] _values;
            private Vector2Int _valuesSize;

            public TravelCostCache(AbstractStaticMapCache owner)
            {
                _owner = owner;
            }

            public void Clear()
            {
                _values = null;
            }

            public float GetValue(Vector2Int point)
            {
                MapFormat map = _owner.Map;

                if (map == null || !map.IsPointWithinMap(point))
                {
                    return float.PositiveInfinity;
                }

                if (_values == null || _valuesSize != map.Metadata.Size)
                {
                    Build(map);
                }

                return _values[map.PointToIndex(point)];
            }

            private void Build(MapFormat map)
            {
                _valuesSize = map.Metadata.Size;
                _values = new float[_valuesSize.x * _valuesSize.y];

                for (int i = 0; i < _values.Length; i++)
                {
                    _values[i] = _owner.ComputeTravelCost(map, i);
                }
            }
        }
    }
}
