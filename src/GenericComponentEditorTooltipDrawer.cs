/*
 * Builds a tooltip for any component. It creates the component's overridable data, fills it from
 * the entity's saved format, then lists its fields by reflection.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    public class GenericComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var componentData = component.CreateOverridableData();
            // The fresh data object is filled from this entity's format, so the listed values are
            // this entity's settings and not only the blueprint's.
            entity.Format.PopulateOverridableData(ObjectSerializer, componentData);
            AddDataFromReflection(details, componentData, true, "");
        }
    }
}
