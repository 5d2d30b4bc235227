/*
 * Editor drawer for LandscaperComponentFactionEntry objects: the base class receives that type,
 * and CanInstantiateFor accepts no other type.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class LandscaperComponentFactionEntryDrawer  : AbstractCustomClassDrawer
    {
        public LandscaperComponentFactionEntryDrawer(ILevelEditorFieldFactory fieldFactory)
            : base(typeof(LandscaperComponentFactionEntry), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types are not matched and null yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(LandscaperComponentFactionEntry);
    }
}
