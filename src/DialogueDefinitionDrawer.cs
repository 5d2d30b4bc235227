/*
 * Shows a DialogueDefinition in the level editor as the fields chosen by
 * AbstractCustomClassDrawer.
 */
using System;
using SongsOfConquest.Common.Dialogue;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class DialogueDefinitionDrawer : AbstractCustomClassDrawer
    {
        public DialogueDefinitionDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(DialogueDefinition), fieldFactory)
        { }

        /// <summary>
        /// Exact type match only; null yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(DialogueDefinition);
        }
    }
}
