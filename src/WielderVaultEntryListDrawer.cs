/*
 * List drawer for List<WielderVaultSettings> fields. It accepts only that exact list type and
 * gives each request a new handler typed to the element.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Common;
    using UnityEngine.Scripting;

    [Preserve]
    public class WielderVaultEntryListDrawer : AbstractListDrawer
    {
        public WielderVaultEntryListDrawer(ILevelEditorFieldFactory fieldFactory) : base(fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type != null && type == typeof(List<WielderVaultSettings>);
        }

        protected override IListDrawerHandler CreateDrawerHandler()
        {
            // A fresh handler is returned on every call.
            return new ListDrawerHandler<WielderVaultSettings>();
        }
    }
}
