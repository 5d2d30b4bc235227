/*
 * Level editor list drawer for List<string> fields: it accepts only that exact type and builds
 * string-typed handlers.
 */
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    [UnityEngine.Scripting.Preserve]
    public class StringListDrawer  : AbstractListDrawer
    {
        public StringListDrawer(ILevelEditorFieldFactory fieldFactory) 
            : base(fieldFactory) { }
        
        /// <summary>
        /// Exact equality, so string[], IList&lt;string&gt; or a List subclass is refused.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(List<string>);

        protected override IListDrawerHandler CreateDrawerHandler() => 
            new ListDrawerHandler<string>();
    }
}
