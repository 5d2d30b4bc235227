/*
 * Editor drawer for RuntimeRewardRandomSkill objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardRandomSkillDrawer : AbstractCustomClassDrawer {
        
        public RuntimeRewardRandomSkillDrawer(ILevelEditorFieldFactory fieldFactory) : 
            base(typeof(RuntimeRewardRandomSkill), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeRewardRandomSkill);
    }
}
