/*
 * Keeps three records of placed map entities in step: the editor state's entity list, the position
 * cache, and the map's own list of entity formats. Create only builds an entity, with a fresh id
 * and child entities built recursively, and registers it nowhere, so callers hand the result to
 * Add. Add and Remove update all three records and then raise OnEntityAdded or OnEntityRemoved.
 * CopyToPosition tests the target tile against the cache before copying, and CopyToNearest
 * searches outward breadth-first for the first tile where that copy succeeds. Initialize
 * subscribes to elevation changes, which are reported through OnEntityRefreshed, and Dispose
 * unsubscribes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Adventure.Map;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Map.Cache;
using Fennelia.Utilities;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class MapEntityLevelEditorFacade : IMapEntityLevelEditorFacade, IInitializable, IDisposable
    {
        private IMapEntityManifest _mapEntityManifest;
        private LevelEditorState _state;
        private ILevelEditorMapEntityCache _cache;
        private IMapProvider _mapProvider;
        private IJsonSerializer _jsonSerializer;
        private ILevelEditorContext _levelEditorContext;
        private IConvertTownTable _convertTownTable;
        private readonly IMapManager _mapManager;
        public Action<EntityAddedPayload> OnEntityAdded { get; set; }
        public Action<EntityRemovedPayload> OnEntityRemoved { get; set; }
        public Action<EntityRefreshedPayload> OnEntityRefreshed { get; set; }

        public IMapEntityManifest MapEntityManifest => _mapEntityManifest;
        public ILevelEditorMapEntityCache Cache
        {
            get => _cache;
        }

        public bool BlueprintExists(ushort blueprintId) => _mapEntityManifest.ContainsBlueprint(blueprintId);

        public IReadOnlyList<ILevelEditorMapEntity> All => _state.MapEntities;

        public MapEntityLevelEditorFacade(
            IMapEntityManifest mapEntityManifest,
            LevelEditorState state,
            ILevelEditorMapEntityCache cache,
            IMapProvider mapProvider,
            IJsonSerializer jsonSerializer,
            ILevelEditorContext levelEditorContext,
            IConvertTownTable convertTownTable,
            IMapManager mapManager )
        {
            _mapEntityManifest = mapEntityManifest;
            _state = state;
            _cache = cache;
            _mapProvider = mapProvider;
            _jsonSerializer = jsonSerializer;
            _levelEditorContext = levelEditorContext;
            _convertTownTable = convertTownTable;
            _mapManager = mapManager;
        }

        /// <summary>
        /// Returns false for an id with no entity, including -1; otherwise the blueprint is looked
        /// up by the entity's format id and its category is compared.
        /// </summary>
        public bool IsBuildSite( int entityId )
        {
            var entity = Get( entityId );
            if ( entity == null )
            {
                return false;
            }

            return _mapEntityManifest.GetBlueprint( entity.Format.Id ).Category == MapEntityCategory.BuildSite;
        }

        /// <summary>
        /// -1 means no entity and returns null at once; any other id is a linear search of the
        /// state list and yields null when absent.
        /// </summary>
        public ILevelEditorMapEntity Get(int id) => id == -1 ? null : All.FirstOrDefault(x => x.Id == id);

        /// <summary>
        /// The cache turns the tile into an id and Get resolves it, so an empty or unknown tile
        /// yields null through Get.
        /// </summary>
        public ILevelEditorMapEntity GetAt(Vector2Int point) => Get(_cache.GetIdAt(point));

        /// <summary>
        /// Child entities come from this same method, so each child gets its own unique id and its
        /// own children in turn; nothing here is added to the state, cache or map.
        /// </summary>
        public ILevelEditorMapEntity Create(MapEntityFormat format)
        {
            return new LevelEditorMapEntity
            {
                Id = _state.GenerateUniqueId(),
                Blueprint = _mapEntityManifest.GetBlueprint(format.Id),
                Format = format,
                ChildEntities = MapEntityFormatUtility.GetChildEntities( format, _mapEntityManifest, _convertTownTable).Select(Create).ToArray()
            };
        }
        
        /// <summary>
        /// Coordinates are cast to byte, so each keeps only its low 8 bits, e.g. x = 300 becomes
        /// 44.
        /// </summary>
        public ILevelEditorMapEntity Create(Vector2Int position, ushort blueprintId) => Create(new MapEntityFormat((byte)position.x, (byte)position.y, blueprintId));
        
        /// <summary>
        /// The state, the cache and the map contents are all updated before the event fires, so
        /// handlers can already find the entity through Get, GetAt and the map.
        /// </summary>
        public void Add( ILevelEditorMapEntity entity )
        {
            _state.MapEntities.Add( entity );
            _cache.Add( entity );
            _mapProvider.GetMap().Contents.MapEntities.Add( entity.Format );
            OnEntityAdded?.Invoke(new EntityAddedPayload {Entity = entity});
        }

        /// <summary>
        /// Map formats are matched by X, Y and blueprint id rather than by reference, so every
        /// format sharing those three values is removed. The state list removal and the event still
        /// run when the id is unknown.
        /// </summary>
        public void Remove( int entityId )
        {
            var entity = Get( entityId );
            if ( entity != null )
            {
                _mapProvider.GetMap().Contents.MapEntities.RemoveAll(x => x.X == entity.Format.X && x.Y == entity.Format.Y && x.Id == entity.Format.Id);
                _cache.Remove( entity );
            }
            _state.MapEntities.RemoveAll( x => x.Id == entityId );
            OnEntityRemoved?.Invoke(new EntityRemovedPayload {EntityId = entityId});
        }

        public void RemoveAt( Vector2Int position ) => Remove( _cache.GetIdAt( position ) );

        public bool CopyToPosition( ILevelEditorMapEntity original, Vector2Int position )
        {
            var success = false;
            // The original's local blocking points are tested at the target position against the
            // cache and the editor's current context; nothing is created when this fails.
            var result = DrawMapEntityTool.CanDraw( position, original.GetLocalBlockingPoints(), _cache,
                _levelEditorContext.CurrentContext );
            if ( result.Success )
            {
                success = true;
                // Create supplies the new id and child entities; its fresh format is then replaced
                // by a copy of the original's format made through the JSON serializer, and the
                // copy's position is set again.
                var entity = (LevelEditorMapEntity)Create( position, original.Blueprint.Id );
                entity.Format =  original.Format.Copy( _jsonSerializer );
                entity.Format.X = (byte)position.x;
                entity.Format.Y = (byte)position.y;
                Add( entity );
            }

            return success;
        }

        public bool CopyToNearest( ILevelEditorMapEntity original )
        {
            // Neighbours are tried in this order: the row below, then the same row, then the row
            // above.
            var neighborOffsets = new Vector2Int[]
            {
                Vector2Int.down,
                Vector2Int.down + Vector2Int.left,
                Vector2Int.down + Vector2Int.right,
                Vector2Int.left,
                Vector2Int.right,
                Vector2Int.up + Vector2Int.left,
                Vector2Int.up,
                Vector2Int.up + Vector2Int.right,
            };
            var success = false;
            var queue = new Queue<Vector2Int>();
            var visited = new HashSet<Vector2Int>();
            // The search starts one tile right of the original, never on the original's own tile.
            queue.Enqueue( original.Position + Vector2Int.right );
            while ( ! success && queue.Count > 0 )
            {
                var point = queue.Dequeue();
                // A tile can be queued several times before it is tried, so repeats are skipped
                // here.
                if ( visited.Contains( point ) )
                {
                    continue;
                }
                if ( CopyToPosition( original, point ) )
                {
                    success = true;
                }
                else
                {
                    // Enqueue the neighbors to search.
                    foreach ( var offset in neighborOffsets )
                    {
                        // Neighbours are queued only within the byte range of format coordinates,
                        // so the search ends once every such tile has been tried.
                        var next = point + offset;
                        if ( next.x >= byte.MinValue && next.x <= byte.MaxValue && next.y >= byte.MinValue && next.y <= byte.MaxValue )
                        {
                            queue.Enqueue( next );
                        }
                    }
                }
                // Marked visited only after its attempt, so a tile is tried at most once.
                visited.Add( point );
            }

            return success;
        }
        
        /// <summary>
        /// Must run before elevation changes reach OnEntityRefreshed; Dispose removes the same
        /// handler.
        /// </summary>
        public void Initialize()
        {
            _mapManager.OnElevationChanged += HandleElevationChanged;
        }
        
        public void Dispose()
        {
            _mapManager.OnElevationChanged -= HandleElevationChanged;
        }

        /// <summary>
        /// Each changed point is looked up through the cache, so an entity spanning several changed
        /// points is reported once per point.
        /// </summary>
        private void HandleElevationChanged(Vector2Int[] points)
        {
            for ( int pointIndex = 0; pointIndex < points.Length; pointIndex++ )
            {
                Vector2Int point = points[pointIndex];
                var entity = GetAt( point );
                if ( entity != null )
                {
                    OnEntityRefreshed?.Invoke(new EntityRefreshedPayload {Entity = entity});
                }
            }
        }
    }
}
