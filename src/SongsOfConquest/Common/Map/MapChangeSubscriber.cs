/*
 * Keeps a map from tile position to callbacks and stays subscribed to the map manager's change
 * event until Dispose. Registering the same callback twice on one tile keeps both entries, but
 * each change report gathers callbacks into a set, so a callback runs at most once per report
 * however many of its tiles changed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Listens to a map manager and runs the callbacks registered for the tiles it reports as
    /// changed, once per Apply even when several registered tiles changed.
    /// </summary>
    public class MapChangeSubscriber : IMapChangeSubscriber, IDisposable
    {
        private readonly IMapManager _mapManager;
        private readonly Dictionary<Vector2Int, List<Action>> _callbacks = new Dictionary<Vector2Int, List<Action>>();

        public MapChangeSubscriber(IMapManager mapManager)
        {
            _mapManager = mapManager;
            // The event subscription keeps this subscriber reachable from the manager until
            // Dispose removes it.
            _mapManager.OnChanged += HandleChanged;
        }

        public void RegisterForUpdates(Vector2Int position, Action callback)
        {
            if (!_callbacks.TryGetValue(position, out List<Action> callbacks))
            {
                callbacks = new List<Action>();
                _callbacks[position] = callbacks;
            }

            callbacks.Add(callback);
        }

        public void UnregisterForUpdates(Action callback)
        {
            List<Vector2Int> emptied = new List<Vector2Int>();

            foreach (KeyValuePair<Vector2Int, List<Action>> entry in _callbacks)
            {
                // The callback is removed from every tile, since removal is not tied to a
                // position; emptied tiles are dropped after the loop because the dictionary cannot
                // be modified while it is enumerated.
                entry.Value.RemoveAll(x => x == callback);

                if (entry.Value.Count == 0)
                {
                    emptied.Add(entry.Key);
                }
            }

            foreach (Vector2Int position in emptied)
            {
                _callbacks.Remove(position);
            }
        }

        public void Dispose()
        {
            _mapManager.OnChanged -= HandleChanged;
            _callbacks.Clear();
        }

        private void HandleChanged(Vector2Int[] points)
        {
            // Callbacks run in hash-set order, not in registration order.
            HashSet<Action> toCall = new HashSet<Action>();

            foreach (Vector2Int point in points)
            {
                if (_callbacks.TryGetValue(point, out List<Action> callbacks))
                {
                    toCall.UnionWith(callbacks);
                }
            }

            foreach (Action callback in toCall)
            {
                callback();
            }
        }
    }
}
