/*
 * Describes what happens when a map object is interacted with. Inherited helpers explain the
 * rewards and penalties when their lists are non-empty, and the interaction effect adds a line for
 * Destroyed or Passable. The remaining fields are then listed by reflection.
 */
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [EditorTooltipDrawer(typeof(RewardOnInteractComponent))]
    [Preserve]
    public class RewardOnInteractComponentEditorTooltipDrawer : AbstractMapEntityEditorTooltipDrawer
    {
        public override void AddInformation(LevelEditorMapEntityDetails details, ILevelEditorMapEntity entity, IMapEntityComponentBlueprint component)
        {
            var realBlueprint = ((AbstractMapEntityComponentBlueprint) component as RewardOnInteractComponent);
            var data = realBlueprint.CreateOverridableData() as RewardOnInteractComponentOverridableData;
            entity.Format.PopulateOverridableData(ObjectSerializer, data);

            // The reward heading and explanation are skipped entirely when the reward list is
            // empty.
            if (data.Reward.RewardDataList.Count > 0) {
                details.Texts.Add("\n"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawerRewardOnInteractComponent/Reward")+":");
                details.Texts.Add(GetRewardExplanation(data.Reward));
            }

            // Likewise, penalties appear only when the penalty list has at least one entry.
            if (data.Penalty.PenaltyDataList.Count > 0) {
                details.Texts.Add("\n"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawerRewardOnInteractComponent/Penalties") +":");
                details.Texts.Add(GetPenaltyExplanation(data.Penalty));
            }

            // Any effect other than Destroyed or Passable adds no line.
            switch (data.InteractionEffect){
                case InteractionEffect.Destroyed:
                    details.Texts.Add("\n"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawerRewardOnInteractComponent/Destroy"));
                    break;
                case InteractionEffect.Passable:
                    details.Texts.Add("\n"+LocalizationHandler.GetText("LevelEditor/EditorTooltipDrawerRewardOnInteractComponent/Passable"));
                    break;
            }

            // Fields already shown above are kept out of the reflection listing, together with the
            // restriction, the cost and the localization key.
            AddDataFromReflection(details, data, true, "", "Reward", "Penalty","InteractionEffect", "InteractionRestriction", "RewardCost", "LocalizationKey");
        }
    }
}
