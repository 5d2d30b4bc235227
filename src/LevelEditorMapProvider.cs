/*
 * Holds the level editor's current map and lets callers swap it, with an optional change
 * notification. It starts as an empty 45 by 45 map with placeholder names.
 */
using SongsOfConquest.Common.Map;
using System;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMapProvider : IMapProvider
    {
        public Action OnMapReplaced { get; set; }

        private MapFormat _map;

        public LevelEditorMapProvider()
        {
            var size = (Vector2Int.one * 45);
            _map = new MapFormat(size.x, size.y)
                   {
                       Metadata =
                       {
                           Name = "unnamedlevel",
                           PathName = "unnamedlevel",
                           Size = size,
                           SeedOffset = Vector2Int.zero
                       }
                   };
        }

        public MapFormat GetMap()
        {
            return _map;
        }

        /// <summary>
        /// Subscribers to OnMapReplaced are told only when silent is false. A silent swap changes
        /// what GetMap returns without any notice.
        /// </summary>
        public void ReplaceMap(MapFormat map, bool silent)
        {
            _map = map;
            if(!silent) OnMapReplaced.SafeInvoke();
        }
    }
}
