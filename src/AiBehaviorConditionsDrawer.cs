/*
 * Shows an AiBehaviorCondition in the level editor as a group of its fields.
 * AbstractCustomClassDrawer decides which fields appear.
 */
using System;
using SongsOfConquest.Common;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AiBehaviorConditionsDrawer : AbstractCustomClassDrawer
    {
        public AiBehaviorConditionsDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(AiBehaviorCondition), fieldFactory) 
        { }

        /// <summary>
        /// Claims only the exact AiBehaviorCondition type, and false for null.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(AiBehaviorCondition);
        }
    }
}
