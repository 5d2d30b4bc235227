/*
 * Editor drawer for RuntimeRewardRandomArtifact objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace  SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Rewards;

    [UnityEngine.Scripting.Preserve]
    public class RuntimeRewardRandomArtifactDrawer : AbstractCustomClassDrawer {
        
        public RuntimeRewardRandomArtifactDrawer(ILevelEditorFieldFactory fieldFactory) : 
            base(typeof(RuntimeRewardRandomArtifact), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types don't match and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimeRewardRandomArtifact);
    }
}
