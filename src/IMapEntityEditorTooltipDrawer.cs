/*
 * Adds tooltip details about one component of a map entity to a details object.
 */
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest.LevelEditor
{
    public interface IMapEntityEditorTooltipDrawer
    {
        void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component);
    }
}
