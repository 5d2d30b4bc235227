using SongsOfConquest.Common.Map;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Records the editor's analytics events: the editor starting, new maps and saved maps.
    /// </summary>
    public interface IMapEditorEventManager
    {
        void MapEditorStarted();
        void NewEmptyMapCreated(MapSize size);
        /// <summary>
        /// <paramref name="analyticsData"/> is the generator settings' summary string.
        /// </summary>
        void NewRandomMapCreated(string analyticsData);
        void MapSaved(MapFormat map);
    }
}
