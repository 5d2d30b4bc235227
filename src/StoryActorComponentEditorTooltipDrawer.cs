/*
 * Shows a story actor's tooltip after filling its overridable data from the entity: a fixed
 * description, then its owning team, name, actor type and visibility.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(StoryActorComponent))]
    [Preserve]
    public class StoryActorComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as StoryActorComponent);
            var data = realBlueprint.CreateOverridableData() as StoryActorComponentOverridableData;
            entity.Format.PopulateOverridableData(ObjectSerializer, data);
            // Both enums are translated by their name strings through EnumLocalizer before any
            // line is added.
            var teamTranslation = EnumLocalizer.GetTranslation(typeof(StartingTeamType), data.Team.Team.ToString());
            var typeTranslation = EnumLocalizer.GetTranslation(typeof(StoryActorType), data.Type.ToString());
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/StoryActorComponent/Tooltip"));
            // The owner label reuses the RandomMineComponent key.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/RandomMineComponent/Owned")+ ": <hl>"+teamTranslation.name+"</hl>");
            // Name and type are passed as format arguments. A null lookup result becomes an empty
            // line.
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Name", data.Name) ?? "");
            details.Texts.Add(LocalizationHandler.GetText("LevelEditor/Tooltip/Type", typeTranslation.name) ?? "");
            // IsVisible is interpolated directly, so it shows as the bool's own text, True or
            // False, rather than a localized word.
            details.Texts.Add($"{LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawer/StoryActorComponent/Visible")}: <hl>{data.IsVisible}</hl>");
        }

    }
}
