/*
 * Labels each entry of a list of runtime penalty data in the level editor by its penalty type, and
 * leaves all other list drawing to the generic list drawer.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections.Generic;
    using SongsOfConquest.Common.Penalties;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(List<RuntimePenaltyData>))]
    [Preserve]
    public class RuntimePenaltyDataListDrawer : GenericListDrawer
    {
        public RuntimePenaltyDataListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        protected override string GetEntryName(object value)
        {
            var data = value as RuntimePenaltyData;

            // Entries that are not RuntimePenaltyData, null included, fail the cast and fall back
            // to the base naming.
            if (data != null)
            {
                return data.PenaltyType.ToString();
            }

            return base.GetEntryName(value);
        }
    }
}
