/*
 * Level editor list drawer for List<int> fields: it accepts only that exact type and builds
 * int-typed handlers.
 */
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class IntListDrawer  : AbstractListDrawer
    {
        public IntListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory) { }
        
        /// <summary>
        /// Exact equality, so List&lt;long&gt;, int[] or a List subclass is refused.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(List<int>);

        protected override IListDrawerHandler CreateDrawerHandler() => 
            new ListDrawerHandler<int>();
    }
}
