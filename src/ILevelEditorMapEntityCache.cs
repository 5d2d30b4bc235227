/*
 * Combines the map entity, resettable and position cache contracts, and adds explicit Add and
 * Remove for editor entities.
 */
using Fennelia.Cartography;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Map.Cache;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorMapEntityCache : IMapEntityMapCache, IResetableCache, IMapPositionCacheItem<float>
    {
        void Add(ILevelEditorMapEntity mapEntity);
        void Remove(ILevelEditorMapEntity mapEntity);
    }
}
