/*
 * Shows a DialogueDefinitionEntry in the level editor as the fields chosen by
 * AbstractCustomClassDrawer.
 */
using System;
using SongsOfConquest.Common.Dialogue;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class DialogueDefinitionEntryDrawer : AbstractCustomClassDrawer
    {
        public DialogueDefinitionEntryDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(DialogueDefinitionEntry), fieldFactory)
        { }

        /// <summary>
        /// Matches only DialogueDefinitionEntry, separate from the DialogueDefinition drawer.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(DialogueDefinitionEntry);
        }
    }
}
