/*
 * Editor drawer for RuntimePenaltyReduceRecruitmentPool objects: the base class receives that
 * type, and CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Penalties;

    [UnityEngine.Scripting.Preserve]
    public class RuntimePenaltyReduceRecruitmentPoolDrawer  : AbstractCustomClassDrawer
    {
        public RuntimePenaltyReduceRecruitmentPoolDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RuntimePenaltyReduceRecruitmentPool), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types are not matched and a null argument gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimePenaltyReduceRecruitmentPool);
    }
}
