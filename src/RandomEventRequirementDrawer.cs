/*
 * Editor drawer for RandomEventRequirement objects: the base class receives that type, and
 * CanInstantiateFor accepts no other.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class RandomEventRequirementDrawer  : AbstractCustomClassDrawer
    {
        public RandomEventRequirementDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(RandomEventRequirement), fieldFactory) { }

        /// <summary>
        /// Null is checked first and gives false; otherwise only the exact type matches.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type != null && type == typeof(RandomEventRequirement);
    }
}
