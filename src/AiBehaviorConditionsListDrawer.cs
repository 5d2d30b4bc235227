/*
 * Lets the level editor edit a List<AiBehaviorCondition> as a list view with one drawn entry per
 * element.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class AiBehaviorConditionsListDrawer : AbstractListDrawer
    {
        public AiBehaviorConditionsListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) 
        { }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<AiBehaviorCondition>);
        }

        /// <summary>
        /// The element type given here decides which field drawer the factory uses for each row.
        /// </summary>
        protected override IListDrawerHandler CreateDrawerHandler()
        {
            return new ListDrawerHandler<AiBehaviorCondition>();
        }
    }
}
