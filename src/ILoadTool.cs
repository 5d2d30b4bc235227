/*
 * Lists levels asynchronously, loads one and reports whether that succeeded, or cancels.
 */
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
    public interface ILoadTool : ITool, IState
    {
        Async<LoadTool.MapData[]> GetListOfLevels();
        void Cancel();
        Async<bool> Load(LoadTool.MapData mapData);
    }
}
