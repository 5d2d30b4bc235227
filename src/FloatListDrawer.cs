/*
 * Level editor list drawer for List<float> fields: it accepts only that exact type and builds
 * float-typed handlers.
 */
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class FloatListDrawer  : AbstractListDrawer
    {
        public FloatListDrawer(ILevelEditorFieldFactory fieldFactory) 
            : base(fieldFactory) { }
        
        /// <summary>
        /// Exact equality, so List&lt;double&gt;, float[] or a List subclass is refused.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(List<float>);

        protected override IListDrawerHandler CreateDrawerHandler() => 
            new ListDrawerHandler<float>();
    }
}
