using System.Collections.Generic;
using System.Threading;
using Bitwave.Platform;
using Cysharp.Threading.Tasks;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Map;

namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// The user's own maps: one file per map in a folder per level type, with the map's minimap
    /// image stored beside it.
    /// </summary>
    public interface ILocalLevelSerializer
    {
        /// <summary>
        /// Saves under the map's PathName.
        /// </summary>
        UniTask Save(LevelType levelType, MapFormat map, AdventureMapFormatImage image, int humanPlayers, int aiPlayers, CancellationToken cancellationToken = default);

        /// <summary>
        /// Saves under the given name, whatever the map's PathName is.
        /// </summary>
        UniTask Save(LevelType levelType, string levelName, MapFormat map, AdventureMapFormatImage image, int humanPlayers, int aiPlayers, CancellationToken cancellationToken = default);

        /// <summary>
        /// Writes the player counts into the map and returns the bytes of its file.
        /// </summary>
        UniTask<byte[]> PrepareMapFormatForSaving(MapFormat map, AdventureMapFormatImage image, int humanPlayers, int aiPlayers, CancellationToken cancellationToken = default);

        UniTask<bool> Exists(LevelType levelType, string levelName, CancellationToken cancellationToken = default);

        /// <summary>
        /// Returns null when the file is missing or is not a map.
        /// </summary>
        UniTask<MapFormat> Load(FileSystemPath path, CancellationToken cancellationToken = default, bool ensureCompatibility = false);

        FileSystemPath GetFilePath(LevelType levelType, string levelName);

        /// <summary>
        /// Adds the path of every map file of the level type to files.
        /// </summary>
        UniTask List(LevelType levelType, List<FileSystemPath> files, CancellationToken cancellationToken = default);
    }
}
