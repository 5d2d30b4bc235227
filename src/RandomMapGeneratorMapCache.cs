/*
 * Decides whether map entities fit on a MapFormat while it is being generated. Blocking combines
 * the format's water and decoration layers with an entity cache of blocking points, and a static
 * cache supplies travel costs. Callers check CanAdd, then write the entity into the format and
 * call Add themselves, because Add only updates the cache.
 */
using Fennelia.Cartography;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Map.Cache;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Static map cache bound to one generated MapFormat, outside battle mode.
    /// </summary>
    public class RandomMapGeneratorStaticMapCache : AbstractStaticMapCache
    {
        private readonly MapFormat _map;
        protected override MapFormat Map => _map;
        protected override bool IsBattle => false;

        public RandomMapGeneratorStaticMapCache(ICartographyManifest manifest, Vector2Int mapSize, ICartographyConverter converter, MapFormat map) : base(manifest, mapSize, converter)
        {
            _map = map;
        }
    }
    
    public class RandomMapGeneratorMapCache
    {
        private readonly MapFormat _mapFormat;

        private LevelEditorMapEntityCache _mapEntityCache;
        private RandomMapGeneratorStaticMapCache _staticMapCache;

        public RandomMapGeneratorMapCache(MapFormat mapFormat, ICartographyManifest manifest, ICartographyConverter converter)
        {
            _mapFormat = mapFormat;

            _mapEntityCache = new LevelEditorMapEntityCache(new RandomMapGeneratorMapProvider(mapFormat));
            _staticMapCache = new RandomMapGeneratorStaticMapCache(manifest, mapFormat.Metadata.Size, converter, mapFormat);
            _staticMapCache.SetMapSize(_mapFormat.Metadata.Size);
        }

        public void Dispose()
        {
            _staticMapCache.Dispose();
        }

        /// <summary>
        /// Clears both caches, applying the map size again first.
        /// </summary>
        public void Reset()
        {
            _staticMapCache.SetMapSize(_mapFormat.Metadata.Size);
            _staticMapCache.Reset();
            _mapEntityCache.Reset();
        }

        public float GetStaticCacheCost(Vector2Int point)
        {
            return _staticMapCache.TravelCost.GetValue(point);
        }

        public float GetMapEntityCacheCost(Vector2Int point)
        {
            return _mapEntityCache.GetValue(point);
        }

        public float GetCombinedCost(Vector2Int point)
        {
            return GetStaticCacheCost(point) + GetMapEntityCacheCost(point);
        }

        /// <summary>
        /// Tiles are stored row by row, so on a 64-wide map the tile (3,2) is index 131. A tile is
        /// blocked by any nonzero water, decoration or standalone decoration value, or by an
        /// infinite entity cost.
        /// </summary>
        public bool IsBlocked(Vector2Int point)
        {
            int index = point.x + point.y * _mapFormat.Metadata.Size.x;

            return _mapFormat.Contents.Water[index] != 0 ||
                   _mapFormat.Contents.Decorations[index] != 0 ||
                   _mapFormat.Contents.StandaloneDecorations[index] != 0 ||
                   float.IsPositiveInfinity(GetMapEntityCacheCost(point));
        }
        
        /// <summary>
        /// Checks each blocking point of the entity, offset by its position; a single blocked tile
        /// makes the result false.
        /// </summary>
        public bool CanAdd(ILevelEditorMapEntity entity)
        {
            bool canPlace = true;
            
            foreach (Vector2Int localPoint in entity.GetLocalBlockingPoints())
            {
                if (IsBlocked(entity.Position + localPoint))
                {
                    canPlace = false;
                }
            }

            return canPlace;
        }

        /// <summary>
        /// Registers the entity's blocking points under its id and category; the MapFormat itself
        /// is left unchanged.
        /// </summary>
        public void Add(ILevelEditorMapEntity entity)
        {
            _mapEntityCache.AddMapEntityBlockingPoints(entity.GetLocalBlockingPoints(), entity.Position, entity.Id, entity.Blueprint.Category);
        }
    }
}
