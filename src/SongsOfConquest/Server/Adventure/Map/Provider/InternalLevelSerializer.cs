/*
 * Writes and reads built-in map files by level type and name. MapFileFormat turns the bytes into a
 * MapFormat, which the compatibility manager can then upgrade.
 */
using System.IO;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// Keeps the built-in maps as files under the persistent data folder:
    /// InternalMaps/&lt;LevelType&gt;/&lt;path name&gt;.json.
    /// </summary>
    public class InternalLevelSerializer : IInternalLevelSerializer
    {
        private const string InternalMapsFolder = "InternalMaps";

        private readonly IMapCompatibilityManager _mapCompatibilityManager;

        public InternalLevelSerializer(IMapCompatibilityManager mapCompatibilityManager)
        {
            _mapCompatibilityManager = mapCompatibilityManager;
        }

        public void Save(string pathName, LevelType levelType, byte[] data)
        {
            string path = GetMapPath(levelType, pathName);
            // Creates the level-type folder first so that the first save into it succeeds; an
            // existing file is overwritten.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        public MapFormat Load(LevelType levelType, string pathName, bool ensureCompatibility = false)
        {
            string path = GetMapPath(levelType, pathName);

            // A missing file gives null rather than an exception.
            if (!File.Exists(path))
            {
                return null;
            }

            MapFormat map = MapFileFormat.FromBytes(File.ReadAllBytes(path));

            // Compatibility work runs only when asked for, and only on a map that parsed.
            if (map != null && ensureCompatibility)
            {
                _mapCompatibilityManager.EnsureCompatibility(map, true);
            }

            return map;
        }

        private static string GetMapPath(LevelType levelType, string pathName)
        {
            // For example, the name Intro gives <persistent data>/InternalMaps/<level type>/Intro
            // followed by the map extension.
            return Path.Combine(Application.persistentDataPath, InternalMapsFolder, levelType.ToString(), pathName + MapFileFormat.MapExtension);
        }
    }
}
