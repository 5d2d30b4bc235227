/*
 * Editor drawer for RuntimeReward objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardDrawer : AbstractCustomClassDrawer {
        
        public RuntimeRewardDrawer(ILevelEditorFieldFactory fieldFactory) : 
            base(typeof(RuntimeReward), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeReward);
    }
}
