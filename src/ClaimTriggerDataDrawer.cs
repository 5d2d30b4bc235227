/*
 * Draws a ClaimTriggerData in the level editor as its visible fields, using the shared class
 * drawer.
 */
using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class ClaimTriggerDataDrawer : AbstractCustomClassDrawer
    {
        public ClaimTriggerDataDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(ClaimTriggerData), fieldFactory) 
        { }

        /// <summary>
        /// Exact type match only; null yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(ClaimTriggerData);
        }
    }
}
