/*
 * Serves a held MapFormat through IMapProvider, as the generator's entity cache needs. ReplaceMap
 * swaps in a new format and raises OnMapReplaced unless silent is set.
 */
using System;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.LevelEditor
{
    public class RandomMapGeneratorMapProvider : IMapProvider
    {
        public Action OnMapReplaced { get; set; }
        
        private MapFormat _format;

        public RandomMapGeneratorMapProvider(MapFormat format)
        {
            _format = format;
        }

        public MapFormat GetMap()
        {
            return _format;
        }

        public void ReplaceMap(MapFormat map, bool silent)
        {
            _format = map;
            
            if (!silent)
            {
                OnMapReplaced.SafeInvoke();
            }
        }
    }
}
