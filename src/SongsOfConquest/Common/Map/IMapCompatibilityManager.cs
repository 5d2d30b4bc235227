namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Brings a map written by an older version up to the current format.
    /// </summary>
    public interface IMapCompatibilityManager
    {
        /// <summary>
        /// Fixes the map in place; with logChanges set, each fix is written to the log.
        /// </summary>
        void EnsureCompatibility(MapFormat map, bool logChanges);
    }
}
