/*
 * Custom class drawer for WielderVaultSettings fields, found by reflection at install time; it
 * matches only that exact type, not subclasses.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common;
    using UnityEngine.Scripting;

    [Preserve]
    public class WielderVaultEntryDrawer : AbstractCustomClassDrawer
    {
        public WielderVaultEntryDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(WielderVaultSettings), fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(WielderVaultSettings);
        }
    }
}
