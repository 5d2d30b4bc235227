// Stand-in for the editor's analytics event manager: takes the events and sends nothing.
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.LevelEditor
{
    public class MapEditorEventManager : IMapEditorEventManager
    {
        public void MapEditorStarted()
        {
        }

        public void NewEmptyMapCreated(MapSize size)
        {
        }

        public void NewRandomMapCreated(string analyticsData)
        {
        }

        public void MapSaved(MapFormat map)
        {
        }
    }
}
