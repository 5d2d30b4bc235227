/*
 * Lets the level editor edit a List<DialogueDefinition>, so each definition gets its own nested
 * field group.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Dialogue;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class DialogueDefinitionListDrawer : AbstractListDrawer
    {
        public DialogueDefinitionListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) 
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<DialogueDefinition>);
        }

        /// <summary>
        /// Each row is built as a DialogueDefinition and drawn by the matching class drawer.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<DialogueDefinition>();
        }
    }
}
