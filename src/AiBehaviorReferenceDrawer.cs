/*
 * Shows an AiBehaviorReference in the level editor as the group of fields chosen by
 * AbstractCustomClassDrawer.
 */
using System;
using SongsOfConquest.Common;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AiBehaviorReferenceDrawer : AbstractCustomClassDrawer
    {
        public AiBehaviorReferenceDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(AiBehaviorReference), fieldFactory) 
        { }

        /// <summary>
        /// Only the exact type matches; null and derived types are refused.
        /// </summary>
        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(AiBehaviorReference);
        }
    }
}
