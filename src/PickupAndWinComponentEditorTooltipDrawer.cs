/*
 * Shows one fixed localized description for a pickup-and-win component, followed by a newline. It
 * reads none of the entity's or the component's data.
 */
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(PickupAndWinComponent))]
    [Preserve]
    public class PickupAndWinComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/PickupAndWinComponent/Description")+"\n");
        }
    }
}
