/*
 * Editor drawer for RuntimeRewardRandomExoticResource objects: the base class receives that type,
 * and CanInstantiateFor accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardRandomExoticResourceDrawer : AbstractCustomClassDrawer {
        
        public RuntimeRewardRandomExoticResourceDrawer(ILevelEditorFieldFactory fieldFactory) : 
            base(typeof(RuntimeRewardRandomExoticResource), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types are not matched and a null argument gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeRewardRandomExoticResource);
    }
}
