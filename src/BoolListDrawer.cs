/*
 * Level editor list drawer for List<bool> fields: it accepts only that exact type and supplies a
 * handler typed for bool elements.
 */
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class BoolListDrawer  : AbstractListDrawer
    {
        public BoolListDrawer(ILevelEditorFieldFactory fieldFactory) 
            : base(fieldFactory) { }
        
        /// <summary>
        /// Exact type equality, so a subclass of List&lt;bool&gt; or a bool[] is refused.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(List<bool>);

        protected override IListDrawerHandler CreateDrawerHandler() => 
            new ListDrawerHandler<bool>();
    }
}
