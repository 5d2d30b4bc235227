using System;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Calls back when a given tile of the map changes.
    /// </summary>
    public interface IMapChangeSubscriber
    {
        void RegisterForUpdates(Vector2Int position, Action callback);

        /// <summary>
        /// Removes the callback from every tile it was registered for.
        /// </summary>
        void UnregisterForUpdates(Action callback);
    }
}
