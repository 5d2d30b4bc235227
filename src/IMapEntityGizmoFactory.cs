/*
 * Reports whether a component blueprint has a gizmo and creates the matching
 * AbtractMapEntityGizmo.
 */
using SongsOfConquest.Common.Entities;

namespace SongsOfConquest.LevelEditor
{
    public interface IMapEntityGizmoFactory
    {
        bool HasGizmo(IMapEntityComponentBlueprint blueprint);
        AbtractMapEntityGizmo CreateGizmo(IMapEntityComponentBlueprint blueprint);
    }
}
