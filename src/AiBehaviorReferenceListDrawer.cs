/*
 * Makes a List<AiBehaviorReference> editable in the level editor. Rows can be added, removed and
 * moved by default.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AiBehaviorReferenceListDrawer : AbstractListDrawer
    {
        public AiBehaviorReferenceListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) 
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<AiBehaviorReference>);
        }

        /// <summary>
        /// Rows are drawn as AiBehaviorReference, so each row goes through the drawer for that
        /// type.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<AiBehaviorReference>();
        }
    }
}
