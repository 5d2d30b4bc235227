/*
 * Entity view manager that can also check for and return the editor view handler of an entity id.
 * Gizmos read entity data through that handler.
 */
using SongsOfConquest.Client.Entities;

namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorMapEntityViewManager : IMapEntityViewManager
    {
        bool HasViewHandler(int entityId);
        LevelEditorMapEntityViewHandler GetViewHandler(int entityId);
    }
}
