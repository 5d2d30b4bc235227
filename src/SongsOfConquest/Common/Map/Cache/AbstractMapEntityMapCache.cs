using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities;
using UnityEngine;

namespace SongsOfConquest.Common.Map.Cache
{
    /// <summary>
    /// Tiles taken by map entities. A blocking point cannot be crossed (its value is positive
    /// infinity); an interaction point is where an entity is visited from and stays crossable (0).
    /// Points are stored by entity id, so removing an entity frees all of its tiles.
    /// </summary>
    public abstract class AbstractMapEntityMapCache : IMapEntityMapCache, IResetableCache, IMapPositionCacheItem<float>
    {
        private Vector2Int _size;

        private readonly Dictionary<Vector2Int, int> _blockingIds = new Dictionary<Vector2Int, int>();
        private readonly Dictionary<Vector2Int, int> _interactionIds = new Dictionary<Vector2Int, int>();
        private readonly Dictionary<int, List<Vector2Int>> _pointsById = new Dictionary<int, List<Vector2Int>>();

        protected AbstractMapEntityMapCache(int width, int height)
        {
            _size = new Vector2Int(width, height);
        }

        /// <summary>
        /// The size last set; subclasses that follow a live map return its size instead.
        /// </summary>
        protected virtual Vector2Int MapSize => _size;

        public int Width => MapSize.x;
        public int Height => MapSize.y;

        public void SetMapSize(Vector2Int size)
        {
            _size = size;
        }

        public void Reset()
        {
            _blockingIds.Clear();
            _interactionIds.Clear();
            _pointsById.Clear();
        }

        public float GetValue(Vector2Int point)
        {
            return _blockingIds.ContainsKey(point) ? float.PositiveInfinity : 0f;
        }

        public int GetIdAt(Vector2Int point)
        {
            if (_blockingIds.TryGetValue(point, out int id) || _interactionIds.TryGetValue(point, out id))
            {
                return id;
            }

            return -1;
        }

        public bool IsInteractionPoint(Vector2Int point)
        {
            return _interactionIds.ContainsKey(point);
        }

        public void AddMapEntityBlockingPoints(IEnumerable<Vector2Int> localPoints, Vector2Int position, int id, MapEntityCategory category)
        {
            AddPoints(_blockingIds, localPoints, position, id);
        }

        public void AddMapEntityInteractionPoints(IEnumerable<Vector2Int> localPoints, Vector2Int position, int id, MapEntityCategory category)
        {
            // Added after the blocking points: an entity with neither holds its own tile as its interaction point.
            bool holdsNoTile = localPoints?.Any() != true && (!_pointsById.TryGetValue(id, out List<Vector2Int> points) || points.Count == 0);
            AddPoints(_interactionIds, holdsNoTile ? new[] { Vector2Int.zero } : localPoints, position, id);
        }

        public void RemoveMapEntity(int id)
        {
            if (!_pointsById.TryGetValue(id, out List<Vector2Int> points))
            {
                return;
            }

            foreach (Vector2Int point in points)
            {
                if (_blockingIds.TryGetValue(point, out int blockingId) && blockingId == id)
                {
                    _blockingIds.Remove(point);
                }

                if (_interactionIds.TryGetValue(point, out int interactionId) && interactionId == id)
                {
                    _interactionIds.Remove(point);
                }
            }

            _pointsById.Remove(id);
        }

        private void AddPoints(Dictionary<Vector2Int, int> ids, IEnumerable<Vector2Int> localPoints, Vector2Int position, int id)
        {
            if (localPoints == null)
            {
                return;
            }

            if (!_pointsById.TryGetValue(id, out List<Vector2Int> points))
            {
                points = new List<Vector2Int>();
                _pointsById[id] = points;
            }

            foreach (Vector2Int point in localPoints.Select(x => position + x))
            {
                ids[point] = id;
                points.Add(point);
            }
        }
    }
}
