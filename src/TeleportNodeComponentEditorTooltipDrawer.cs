/*
 * Adds teleport-node lines to an entity's editor tooltip: a fixed localized description, then the
 * node's name. It builds fresh overridable data from the component blueprint, lets the entity's
 * format fill it with values set on that entity, and formats the name text from the result.
 */
namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.Client.Localization;
    using SongsOfConquest.Common.Entities;
    using SongsOfConquest.Common.Entities.Adventure;
    using SongsOfConquest.Editor.Cartographer.MapEntityTooltip;
    using SongsOfConquest.Common.Map;
    using UnityEngine.Scripting;

    /// <summary>
    /// The attribute links this drawer to TeleportNodeComponent; Preserve keeps Unity's managed
    /// code stripping from removing the class, which nothing here references directly.
    /// </summary>
    [EditorTooltipDrawer(typeof(TeleportNodeComponent))]
    [Preserve]
    public class TeleportNodeComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var concreteComponent = component as TeleportNodeComponent;
            
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/TeleportNodeComponent/Tooltip"));

            var componentOverridableData = concreteComponent.CreateOverridableData() as TeleportNodeComponentOverridableData;
            // Filling from the entity means the name shown is this entity's override rather than
            // the blueprint default.
            entity.Format.PopulateOverridableData(ObjectSerializer, componentOverridableData);
            // The null-coalesce adds an empty string instead of null when no text is returned.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Name", componentOverridableData.Name) ?? "");
        }
    }
}
