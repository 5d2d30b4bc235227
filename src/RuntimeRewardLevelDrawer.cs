/*
 * Editor drawer for RuntimeRewardLevel objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardLevelDrawer : AbstractCustomClassDrawer {
        
        public RuntimeRewardLevelDrawer(ILevelEditorFieldFactory fieldFactory) : 
            base(typeof(RuntimeRewardLevel), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeRewardLevel);
    }
}
