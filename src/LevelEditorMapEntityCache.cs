/*
 * Tracks which map tiles each level editor entity blocks or interacts with, stored in the base
 * cache under the entity's id and blueprint category. Add records both local point sets relative
 * to the entity's position. Remove drops everything stored for the entity's id.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Map.Cache;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMapEntityCache : AbstractMapEntityMapCache, ILevelEditorMapEntityCache
    {
        private readonly IMapProvider _mapProvider;

        protected override Vector2Int MapSize => this._mapProvider.GetMap().Metadata.Size;

        /// <summary>
        /// The base grid is sized from the map once, at construction. MapSize reads the provider's
        /// current map each time it is accessed.
        /// </summary>
        public LevelEditorMapEntityCache(IMapProvider mapProvider) : base(mapProvider.GetMap().Metadata.Size.x, mapProvider.GetMap().Metadata.Size.y)
        {
            this._mapProvider = mapProvider;
        }

        public void Add(ILevelEditorMapEntity mapEntity)
        {
            this.AddMapEntityBlockingPoints(mapEntity.GetLocalBlockingPoints(), mapEntity.Position, mapEntity.Id, mapEntity.Blueprint.Category);
            this.AddMapEntityInteractionPoints(mapEntity.GetLocalInteractionPoints(), mapEntity.Position, mapEntity.Id, mapEntity.Blueprint.Category);
        }

        public void Remove(ILevelEditorMapEntity entity)
        {
            this.RemoveMapEntity(entity.Id);
        }
    }
}
