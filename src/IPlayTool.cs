/*
 * Stores, reads and clears quick-play settings, and starts play immediately.
 */
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.LevelEditor
{
    public interface IPlayTool
    {
        QuickPlaySettings GetSettings();
        void ClearSettings();
        void StoreSettings();
        void InstantPlay();
    }
}
