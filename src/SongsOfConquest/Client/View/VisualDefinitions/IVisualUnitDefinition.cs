namespace SongsOfConquest.Client.View.VisualDefinitions
{
    using UnityEngine;

    /// <summary>
    /// The art of a unit.
    /// </summary>
    public interface IVisualUnitDefinition
    {
        /// <summary>The prefab that shows the unit on the adventure map.</summary>
        GameObject AdventurePrefab { get; }
    }
}
