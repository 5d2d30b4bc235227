/*
 * Draws an InteractionRestriction in the level editor as its visible fields, using the shared
 * class drawer.
 */
using System;
using SongsOfConquest.Common.Entities.Adventure;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class InteractionRestrictionDrawer : AbstractCustomClassDrawer
    {
        public InteractionRestrictionDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(InteractionRestriction), fieldFactory) 
        { }

        /// <summary>
        /// Exact type match only; null and subclasses yield false.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(InteractionRestriction);
        }
    }
}
