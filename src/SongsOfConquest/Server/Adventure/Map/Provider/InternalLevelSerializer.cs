/*
 * Keeps built-in maps as files under the persistent data folder, one folder per level type with a
 * subfolder per content profile. Save and Load both find the file through GetMapPath, so a map is
 * written back to where it was found. Load returns null for a missing or unreadable file and can
 * run the compatibility manager on the result.
 */
using System;
using System.IO;
using System.Linq;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// Keeps the built-in maps as files under the persistent data folder:
    /// InternalMaps/&lt;LevelType&gt;/&lt;content profile&gt;/&lt;path name&gt;.json.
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
            // CreateDirectory builds every missing folder on the path and does nothing if it
            // exists, so the first save of a level type works.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllBytes(path, data);
        }

        public MapFormat Load(LevelType levelType, string pathName, bool ensureCompatibility = false)
        {
            string path = GetMapPath(levelType, pathName);

            if (!File.Exists(path))
            {
                return null;
            }

            // FromBytes gives null for text that is not a map or lacks metadata or contents.
            MapFormat map = MapFileFormat.FromBytes(File.ReadAllBytes(path));

            if (map != null && ensureCompatibility)
            {
                // Runs only on a parsed map and only when the caller asks.
                _mapCompatibilityManager.EnsureCompatibility(map, true);
            }

            return map;
        }

        public string[] List(LevelType levelType, ContentProfileType contentProfile)
        {
            string folder = Path.Combine(GetFolder(levelType), contentProfile.ToString());

            if (!Directory.Exists(folder))
            {
                return Array.Empty<string>();
            }

            // Returns names without the extension, e.g. "Coast.json" gives "Coast", the path name
            // Load accepts.
            return Directory.GetFiles(folder, "*" + MapFileFormat.MapExtension).Select(Path.GetFileNameWithoutExtension).ToArray();
        }

        private static string GetFolder(LevelType levelType)
        {
            return Path.Combine(Application.persistentDataPath, InternalMapsFolder, levelType.ToString());
        }

        /// <summary>
        /// A map is found by its path name in whichever content profile's folder holds it; one
        /// that none holds lies in the level type's folder.
        /// </summary>
        private static string GetMapPath(LevelType levelType, string pathName)
        {
            string folder = GetFolder(levelType);
            string fileName = pathName + MapFileFormat.MapExtension;

            // Profiles are tried in enum order, so a name present under two profiles resolves to
            // the earlier one.
            return Enum.GetValues<ContentProfileType>().Select(profile => Path.Combine(folder, profile.ToString(), fileName)).FirstOrDefault(File.Exists)
                   ?? Path.Combine(folder, fileName);
        }
    }
}
