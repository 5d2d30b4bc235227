/*
 * Editor drawer for RuntimeRewardRandomTroopInFaction objects: the base class receives that type,
 * and CanInstantiateFor accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardRandomTroopInFactionDrawer : AbstractCustomClassDrawer {
        
        public RuntimeRewardRandomTroopInFactionDrawer(ILevelEditorFieldFactory fieldFactory) : 
            base(typeof(RuntimeRewardRandomTroopInFaction), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types are not matched and a null argument gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeRewardRandomTroopInFaction);
    }
}
