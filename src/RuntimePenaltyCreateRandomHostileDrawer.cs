/*
 * Editor drawer for RuntimePenaltyCreateRandomHostile objects: the base class receives that type,
 * and CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Penalties;

    [UnityEngine.Scripting.Preserve]
    public class RuntimePenaltyCreateRandomHostileDrawer  : AbstractCustomClassDrawer
    {
        public RuntimePenaltyCreateRandomHostileDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RuntimePenaltyCreateRandomHostile), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types are not matched and null gives false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(RuntimePenaltyCreateRandomHostile);
    }
}
