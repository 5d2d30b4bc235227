/*
 * Registers a list drawer for List<CostEntry>; it differs from GenericListDrawer only in the label
 * it gives each entry.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Economy.Cost;
using UnityEngine;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<CostEntry>))]
    [Preserve]
    public class CostEntryListDrawer : GenericListDrawer
    {
        public CostEntryListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override string GetEntryName(object value)
        {
            if (value is CostEntry)
            {
                CostEntry dialogueEntry = (CostEntry)value;
                // The label is the amount followed by the type's member name, so an entry with
                // Amount 3 reads "3" followed by that name; values that are not CostEntry fall
                // back to the base label.
                return $"{dialogueEntry.Amount} {dialogueEntry.Type.ToString()}";
            }
            else
            {
                return base.GetEntryName(value);
            }
        }
    }
}
