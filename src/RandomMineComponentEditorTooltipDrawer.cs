/*
 * Describes a random mine after filling its overridable data from the entity. It adds a
 * description, the starting owner team, then a pool heading followed by one line per resource:
 * gold, glimmerweave, ancient amber and celestial ore. Each resource value produces its own text
 * through its Localize call, and the team is translated by its enum name.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(RandomMineComponent))]
    [Preserve]
    public class RandomMineComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as RandomMineComponent);
            var data = realBlueprint.CreateOverridableData() as RandomMineComponentOverridableData;
            entity.Format.PopulateOverridableData(ObjectSerializer, data);
            
            // The starting team enum is turned into its name so EnumLocalizer can find its
            // translation.
            var teamTranslation = EnumLocalizer.GetTranslation(typeof(StartingTeamType), data.StartingTeam.Team.ToString());

            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/Description"));
            
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/Owned")+ ": <hl>"+teamTranslation.name+"</hl>");
            // The pool heading has no value of its own; the four resource lines below follow it in
            // fixed order.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/Pool"));
            // Localize receives the drawer's LocalizationHandler, so each resource value's type
            // decides how its text is formatted.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/Gold")+ ": <hl>"+ data.Gold.Localize(LocalizationHandler) +"</hl>");
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/Glimmerweave")+ ": <hl>"+ data.Glimmerweave.Localize(LocalizationHandler) +"</hl>");
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/AncientAmber")+ ": <hl>"+ data.AncientAmber.Localize(LocalizationHandler) +"</hl>");
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/CelestialOre")+ ": <hl>"+ data.CelestialOre.Localize(LocalizationHandler) +"</hl>");
        }
    }
}
