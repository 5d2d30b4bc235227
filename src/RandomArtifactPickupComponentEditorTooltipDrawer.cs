/*
 * Shows the category and tier of a random artifact pickup, each translated from its enum name
 * through EnumLocalizer.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(RandomArtifactPickupComponent))]
    [Preserve]
    public class RandomArtifactPickupComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as RandomArtifactPickupComponent);
            // This drawer reads the blueprint's static data and never calls
            // PopulateOverridableData, so nothing stored on the entity affects what is shown.
            var data = realBlueprint.CreateStaticData() as RandomArtifactPickupComponentStaticData;

            // Category and tier are converted to their enum names, which serve as the lookup keys
            // for EnumLocalizer.
            var categoryTranslation = EnumLocalizer.GetTranslation(typeof(ArtifactCategory), data.Category.ToString());
            var tierTranslation = EnumLocalizer.GetTranslation(typeof(ArtifactTier), data.Tier.ToString());

            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomArtifactPickupComponent/Category")+ ": <hl>"+categoryTranslation.name+"</hl>");
            // The tier label reuses the IsRandomHostileComponent tier key.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/IsRandomHostileComponent/Tier")+ ": <hl>"+  tierTranslation.name+"</hl>");
        }
    }
}
