/*
 * Custom class drawer for RandomEventMapping fields, found by reflection at install time and
 * matching only that exact type.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using UnityEngine.Scripting;

    [Preserve]
    public class RandomEventMappingDrawer : AbstractCustomClassDrawer
    {
        public RandomEventMappingDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(RandomEventMapping), fieldFactory)
        {
        }

        public override bool CanInstantiateFor(Type type)
        {
            return type == typeof(RandomEventMapping);
        }
    }
}
