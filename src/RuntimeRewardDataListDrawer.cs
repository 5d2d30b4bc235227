/*
 * Labels each entry of a list of runtime reward data in the level editor by its reward type, and
 * leaves all other list drawing to the generic list drawer.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections.Generic;
    using SongsOfConquest.Common.Rewards;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(List<RuntimeRewardData>))]
    [Preserve]
    public class RuntimeRewardDataListDrawer : GenericListDrawer
    {
        public RuntimeRewardDataListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        protected override string GetEntryName(object value)
        {
            var data = value as RuntimeRewardData;

            // Entries that are not RuntimeRewardData, null included, fail the cast and fall back
            // to the base naming.
            if (data != null)
            {
                return data.RewardType.ToString();
            }

            return base.GetEntryName(value);
        }
    }
}
