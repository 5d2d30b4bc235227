using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Level editor field drawer for the <see cref="BannedBuildingsToDraw"/>.
    /// </summary>
    [Preserve]
    public class BannedBuildingsToDrawDrawer : AbstractCustomClassDrawer
    {
        /// <summary>
        /// Handles exactly BannedBuildingsToDraw; the base class is given the same type that
        /// CanInstantiateFor checks.
        /// </summary>
        public BannedBuildingsToDrawDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(BannedBuildingsToDraw), fieldFactory) { }

        /// <summary>
        /// Matches only the exact type, so subclasses don't use this drawer.
        /// </summary>
        public override bool CanInstantiateFor(System.Type type)
        {
            return type == typeof(BannedBuildingsToDraw);
        }
    }

    /// <summary>
    /// Level editor field drawer for the <see cref="BannedCommandersToDraw"/>.
    /// </summary>
    [Preserve]
    public class BannedCommandersToDrawDrawer : AbstractCustomClassDrawer
    {
        /// <summary>
        /// Handles exactly BannedCommandersToDraw; the base class is given the same type that
        /// CanInstantiateFor checks.
        /// </summary>
        public BannedCommandersToDrawDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(BannedCommandersToDraw), fieldFactory) { }

        public override bool CanInstantiateFor(System.Type type)
        {
            return type == typeof(BannedCommandersToDraw);
        }
    }

    /// <summary>
    /// Level editor field drawer for the <see cref="BannedResearchToDraw"/>.
    /// </summary>
    [Preserve]
    public class BannedResearchToDrawDrawer : AbstractCustomClassDrawer
    {
        /// <summary>
        /// Handles exactly BannedResearchToDraw; the base class is given the same type that
        /// CanInstantiateFor checks.
        /// </summary>
        public BannedResearchToDrawDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(BannedResearchToDraw), fieldFactory) { }

        public override bool CanInstantiateFor(System.Type type)
        {
            return type == typeof(BannedResearchToDraw);
        }
    }

    /// <summary>
    /// Level editor field drawer for the <see cref="LoseConditionsToDraw"/>.
    /// </summary>
    [Preserve]
    public class LoseConditionsToDrawDrawer : AbstractCustomClassDrawer
    {
        /// <summary>
        /// Handles exactly LoseConditionsToDraw; the base class is given the same type that
        /// CanInstantiateFor checks.
        /// </summary>
        public LoseConditionsToDrawDrawer(ILevelEditorFieldFactory fieldFactory) : base(typeof(LoseConditionsToDraw), fieldFactory) { }

        public override bool CanInstantiateFor(System.Type type)
        {
            return type == typeof(LoseConditionsToDraw);
        }
    }
}
