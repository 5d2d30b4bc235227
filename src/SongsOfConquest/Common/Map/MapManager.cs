/*
 * Reads and writes single tiles on whichever map the provider returns at each call, and batches
 * change notices. Getters return 0 for points off the map or past a layer's end. Setters grow a
 * missing or short layer before writing and record the point. Callers make any number of writes
 * and then call Apply(true). That hands the recorded points to OnChanged, and elevation writes
 * also to OnElevationChanged, each point once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Tile access on the map that the provider currently holds, so a replaced map is picked up
    /// at once. Points outside the map read as 0 and are not written.
    /// </summary>
    public class MapManager : IMapManager
    {
        private readonly IMapProvider _mapProvider;

        /// <summary>
        /// These are sets, so a tile written many times before Apply is reported once.
        /// </summary>
        private readonly HashSet<Vector2Int> _changedPoints = new HashSet<Vector2Int>();
        /// <summary>
        /// Elevation writes land in both sets, because Set also records them in _changedPoints.
        /// </summary>
        private readonly HashSet<Vector2Int> _changedElevations = new HashSet<Vector2Int>();

        public event Action<Vector2Int[]> OnChanged;
        public event Action<Vector2Int[]> OnElevationChanged;

        public MapManager(IMapProvider mapProvider)
        {
            _mapProvider = mapProvider;
        }

        public byte GetType(Vector2Int point) => Get(Contents.TypesArray, point);
        public byte GetCustomType(Vector2Int point) => Get(Contents.CustomTypesArray, point);
        public byte GetTheme(Vector2Int point) => Get(Contents.ThemesArray, point);
        public byte GetElevation(Vector2Int point) => Get(Contents.ElevationsArray, point);
        public byte GetDecoration(Vector2Int point) => Get(Contents.DecorationsArray, point);
        public byte GetEffect(Vector2Int point) => Get(Contents.EffectsArray, point);
        public byte GetStandaloneDecoration(Vector2Int point) => Get(Contents.StandaloneDecorationsArray, point);
        public byte GetRoad(Vector2Int point) => Get(Contents.RoadsArray, point);
        public byte GetBridge(Vector2Int point) => Get(Contents.BridgesArray, point);
        public byte GetWater(Vector2Int point) => Get(Contents.WaterArray, point);
        public byte GetVariation(Vector2Int point) => Get(Contents.VariationsArray, point);

        public void SetType(Vector2Int point, byte value) => Contents.TypesArray = Set(Contents.TypesArray, point, value);
        public void SetCustomType(Vector2Int point, byte value) => Contents.CustomTypesArray = Set(Contents.CustomTypesArray, point, value);
        public void SetTheme(Vector2Int point, byte value) => Contents.ThemesArray = Set(Contents.ThemesArray, point, value);
        public void SetDecoration(Vector2Int point, byte value) => Contents.DecorationsArray = Set(Contents.DecorationsArray, point, value);
        public void SetEffect(Vector2Int point, byte value) => Contents.EffectsArray = Set(Contents.EffectsArray, point, value);
        public void SetStandaloneDecoration(Vector2Int point, byte value) => Contents.StandaloneDecorationsArray = Set(Contents.StandaloneDecorationsArray, point, value);
        public void SetRoad(Vector2Int point, byte value) => Contents.RoadsArray = Set(Contents.RoadsArray, point, value);
        public void SetBridge(Vector2Int point, byte value) => Contents.BridgesArray = Set(Contents.BridgesArray, point, value);
        public void SetWater(Vector2Int point, byte value) => Contents.WaterArray = Set(Contents.WaterArray, point, value);

        public void SetElevation(Vector2Int point, byte value)
        {
            // Checked here because the elevation record is added outside Set; Set alone would skip
            // the write but not the record.
            if (!Map.IsPointWithinMap(point))
            {
                return;
            }

            Contents.ElevationsArray = Set(Contents.ElevationsArray, point, value);
            _changedElevations.Add(point);
        }

        public void AddToVariation(Vector2Int point, int amount)
        {
            // The sum wraps as a byte: 250 plus 10 stores 4, and 0 plus -1 stores 255. As with the
            // other setters, points off the map are ignored.
            Contents.VariationsArray = Set(Contents.VariationsArray, point, (byte)(GetVariation(point) + amount));
        }

        public void Apply(bool notify)
        {
            // With notify false nothing is cleared, so the recorded points wait for the next
            // Apply(true).
            if (!notify)
            {
                return;
            }

            Vector2Int[] changed = _changedPoints.ToArray();
            Vector2Int[] changedElevations = _changedElevations.ToArray();
            // Cleared before the events fire, so tiles written by handlers go into fresh sets for
            // a later Apply instead of being wiped.
            _changedPoints.Clear();
            _changedElevations.Clear();

            if (changed.Length > 0)
            {
                OnChanged?.Invoke(changed);
            }

            if (changedElevations.Length > 0)
            {
                OnElevationChanged?.Invoke(changedElevations);
            }
        }

        private MapFormat Map => _mapProvider.GetMap();
        /// <summary>
        /// Both properties ask the provider on every use, so a swapped map is used from the next
        /// call on.
        /// </summary>
        private MapFormat.MapContents Contents => _mapProvider.GetMap().Contents;

        private byte Get(byte[] layer, Vector2Int point)
        {
            if (layer == null || !Map.IsPointWithinMap(point))
            {
                return 0;
            }

            int index = Map.PointToIndex(point);
            // A layer shorter than the map reads as 0 past its end.
            return index < layer.Length ? layer[index] : (byte)0;
        }

        /// <summary>
        /// Writes one tile and records it as changed. A missing or short layer, as in maps
        /// saved before the layer existed, is first grown to the map's size.
        /// </summary>
        private byte[] Set(byte[] layer, Vector2Int point, byte value)
        {
            // Held once so that the bounds check, the size and the index all use the same map.
            MapFormat map = Map;

            if (!map.IsPointWithinMap(point))
            {
                return layer;
            }

            int tileCount = map.Metadata.Size.x * map.Metadata.Size.y;

            if (layer == null || layer.Length < tileCount)
            {
                // For example, a 4x4 map needs 16 bytes, so a 10-byte layer becomes 16 with its
                // first 10 kept and the rest 0. The caller must store the returned array, as each
                // setter does, or the write is lost.
                byte[] grown = new byte[tileCount];

                if (layer != null)
                {
                    Array.Copy(layer, grown, layer.Length);
                }

                layer = grown;
            }

            layer[map.PointToIndex(point)] = value;
            _changedPoints.Add(point);
            return layer;
        }
    }
}
