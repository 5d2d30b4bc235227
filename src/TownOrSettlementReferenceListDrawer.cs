/*
 * Registers the list drawer for List<TownOrSettlementReference> fields, reusing GenericListDrawer
 * with entries laid out horizontally.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<TownOrSettlementReference>))]
    [Preserve]
    public class TownOrSettlementReferenceListDrawer : GenericListDrawer
    {
        public TownOrSettlementReferenceListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// True makes the base list drawer lay its entries out side by side.
        /// </summary>
        protected override bool ShouldDrawHorizontally()
        {
            return true;
        }
    }
}
