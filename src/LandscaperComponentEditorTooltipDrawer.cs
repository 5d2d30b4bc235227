/*
 * Shows a landscaper component's name and radius after filling its overridable data from the
 * entity, so the tooltip reflects this entity's own values.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(LandscaperComponent))]
    [Preserve]
    public class LandscaperComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as LandscaperComponent);
            var data = realBlueprint.CreateOverridableData() as LandscaperComponentOverridableData;
            entity.Format.PopulateOverridableData(ObjectSerializer, data);
            
            // The name is passed as a format argument to a shared tooltip key. A null lookup
            // result becomes an empty line.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Name", data.Name) ?? "");
            // The radius appears highlighted after its label; for example, a radius of 3 gives
            // "label: <hl>3</hl>".
            details.Texts.Add($"{LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/LandscaperComponent/Radius")}: <hl>{data.Radius}</hl>");
        }
    }
}
