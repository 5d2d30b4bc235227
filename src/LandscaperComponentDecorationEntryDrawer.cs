/*
 * Editor drawer for LandscaperComponentDecorationEntry objects: the base class receives that type,
 * and CanInstantiateFor accepts no other type.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Common.Entities.Adventure;

    [UnityEngine.Scripting.Preserve]
    public class LandscaperComponentDecorationEntryDrawer  : AbstractCustomClassDrawer
    {
        
        public LandscaperComponentDecorationEntryDrawer(ILevelEditorFieldFactory fieldFactory) 
            : base(typeof(LandscaperComponentDecorationEntry), fieldFactory) { }

        /// <summary>
        /// Exact equality, so derived types are not matched and a null argument yields false.
        /// </summary>
        public override bool CanInstantiateFor(Type type) => 
            type == typeof(LandscaperComponentDecorationEntry);
    }
}
