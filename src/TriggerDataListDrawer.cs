/*
 * Registers the list drawer for List<TriggerData> fields, labelling each entry with its trigger's
 * Type.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Entities.Adventure;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<TriggerData>))]
    [Preserve]
    public class TriggerDataListDrawer : GenericListDrawer
    {
        public TriggerDataListDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(fieldFactory)
        {
        }

        /// <summary>
        /// TriggerData entries are labelled by the string form of their Type; any other value keeps
        /// the base naming.
        /// </summary>
        protected override string GetEntryName(object value)
        {
            if (value is TriggerData data)
                return data.Type.ToString();
            return base.GetEntryName(value);
        }
    }
}
