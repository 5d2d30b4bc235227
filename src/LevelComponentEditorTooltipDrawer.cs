/*
 * Shows a single line with a level component's level, after filling its overridable data from the
 * entity so the value is this entity's.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(LevelComponent))]
    [Preserve]
    public class LevelComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as LevelComponent);
            var data = realBlueprint.CreateOverridableData() as LevelComponentOverridableData;
            entity.Format.PopulateOverridableData(ObjectSerializer, data);
            
            // The level is interpolated after its localized label and highlighted, e.g. "label:
            // <hl>2</hl>", followed by a newline.
            details.Texts.Add($"{LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/LevelComponent/Level")}: <hl>{data.Level}</hl>\n");
        }
    }
}
