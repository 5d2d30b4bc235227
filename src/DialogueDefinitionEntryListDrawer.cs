/*
 * Registers a list drawer for List<DialogueDefinitionEntry> that changes only how each entry is
 * labelled.
 */
using System.Collections.Generic;
using SongsOfConquest.Common.Dialogue;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(List<DialogueDefinitionEntry>))]
    [Preserve]
    public class DialogueDefinitionEntryListDrawer : GenericListDrawer
    {
        public DialogueDefinitionEntryListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        protected override string GetEntryName(object value)
        {
            if (value is DialogueDefinitionEntry dialogueEntry)
            {
                // The label joins Person and Message with " - ", so entries can be told apart in
                // the list; values of any other type use the base label.
                return $"{dialogueEntry.Person} - {dialogueEntry.Message}";
            }
            else
            {
                return base.GetEntryName(value);
            }
        }
    }
}
