using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// The maps that come with the game, stored by path name and level type.
    /// </summary>
    public interface IInternalLevelSerializer
    {
        /// <summary>
        /// Writes a map file prepared by the local serializer as a built-in map.
        /// </summary>
        void Save(string pathName, LevelType levelType, byte[] data);

        /// <summary>
        /// Returns null when there is no such map.
        /// </summary>
        MapFormat Load(LevelType levelType, string pathName, bool ensureCompatibility = false);

        /// <summary>
        /// The path names of the built-in maps of one content profile.
        /// </summary>
        string[] List(LevelType levelType, ContentProfileType contentProfile);
    }
}
