/*
 * Editor-side store of map entities. It supports lookup by id or tile and creation from a saved
 * format or from a blueprint at a position. It also supports adding and removing entities, and
 * copying one to a position or the nearest place. It raises callbacks for added, removed and
 * refreshed entities, and exposes the manifest and the position cache. Gizmos use the manifest to
 * fetch blueprints by id.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public interface IMapEntityLevelEditorFacade
    {
        Action<EntityAddedPayload> OnEntityAdded { get; set; }
        Action<EntityRemovedPayload> OnEntityRemoved { get; set; }
        Action<EntityRefreshedPayload> OnEntityRefreshed { get; set; }

        IMapEntityManifest MapEntityManifest { get; }

        bool IsBuildSite(int entityId);

        bool BlueprintExists(ushort blueprintId);

        IReadOnlyList<ILevelEditorMapEntity> All { get; }

        ILevelEditorMapEntity Get(int id);

        ILevelEditorMapEntity GetAt(Vector2Int point);

        /// <summary>
        /// Creation and adding are separate calls in this interface; Create returns the entity, and
        /// Add takes one.
        /// </summary>
        ILevelEditorMapEntity Create(MapEntityFormat format);

        ILevelEditorMapEntity Create(Vector2Int position, ushort blueprintId);

        void Add(ILevelEditorMapEntity entity);

        void Remove(int entityId);

        void RemoveAt(Vector2Int position);

        /// <summary>
        /// The bool result reports whether the copy was placed. CopyToNearest reports the same
        /// without a target position.
        /// </summary>
        bool CopyToPosition(ILevelEditorMapEntity original, Vector2Int position);

        bool CopyToNearest(ILevelEditorMapEntity original);

        ILevelEditorMapEntityCache Cache { get; }
    }
}
