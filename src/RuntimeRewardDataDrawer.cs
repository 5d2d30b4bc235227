/*
 * Editor drawer for RuntimeRewardData objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardDataDrawer : AbstractCustomClassDrawer {

        public RuntimeRewardDataDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RuntimeRewardData), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeRewardData);
    }
}
