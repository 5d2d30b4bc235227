/*
 * Describes an interactable component. Its overridable data is filled from the entity, any trigger
 * data is shown under a highlighted heading, and the remaining fields are listed by reflection.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(InteractableComponent))]
    [Preserve]
    public class InteractableComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as InteractableComponent);
            var data = realBlueprint.CreateOverridableData() as InteractableComponentOverridableData;
            entity.Format.PopulateOverridableData(ObjectSerializer, data);
            
            // The trigger heading and its entries are added only when at least one trigger entry
            // exists.
            if (data.TriggerData.Count > 0) {
                details.Texts.Add("\n<hl>"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/InteractableComponent/Trigger")+"</hl>");
                AddTriggerData(details, data.TriggerIdentifier, data.TriggerData);
            }

            // The trailing names are left out of the reflection listing; TriggerData is already
            // shown above.
            AddDataFromReflection(details, data, true, "", "TriggerData", "Status", "Criteria", "Restriction", "Delay");
        }
    }
}
