/*
 * Saves, loads and lists the user's map files for each level type, with an optional minimap image
 * stored next to each map. Saving first stamps the player counts into the map's metadata, then
 * writes the map bytes and writes or deletes the image. Loading parses the bytes, optionally
 * upgrades the map, and attaches the image if it decodes. All work runs synchronously, so the
 * UniTask results are already complete when returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Bitwave.Platform;
using Cysharp.Threading.Tasks;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Server.Map;
using UnityEngine;

namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// Keeps the user's maps as files under the persistent data folder:
    /// Levels/&lt;LevelType&gt;/&lt;name&gt;.json, with the minimap as &lt;name&gt;.png beside it.
    /// </summary>
    public class LocalLevelSerializer : ILocalLevelSerializer
    {
        private const string MapsFolder = "Levels";

        private readonly IMapCompatibilityManager _mapCompatibilityManager;

        public LocalLevelSerializer(IMapCompatibilityManager mapCompatibilityManager)
        {
            _mapCompatibilityManager = mapCompatibilityManager;
        }

        public UniTask Save(LevelType levelType, MapFormat map, AdventureMapFormatImage image, int humanPlayers, int aiPlayers, CancellationToken cancellationToken = default)
        {
            // Saves under the map's own metadata path name.
            return Save(levelType, map.Metadata.PathName, map, image, humanPlayers, aiPlayers, cancellationToken);
        }

        public async UniTask Save(LevelType levelType, string levelName, MapFormat map, AdventureMapFormatImage image, int humanPlayers, int aiPlayers, CancellationToken cancellationToken = default)
        {
            // This also changes the player counts on the map passed in, not only in the written
            // bytes.
            byte[] data = await PrepareMapFormatForSaving(map, image, humanPlayers, aiPlayers, cancellationToken);

            string mapPath = GetMapPath(levelType, levelName);
            Directory.CreateDirectory(Path.GetDirectoryName(mapPath));
            File.WriteAllBytes(mapPath, data);

            // The same path with the image extension in place of the map extension.
            string imagePath = Path.ChangeExtension(mapPath, MapFileFormat.ImageExtension);

            if (image?.Texture != null)
            {
                File.WriteAllBytes(imagePath, image.Texture.EncodeToPNG());
            }
            else if (File.Exists(imagePath))
            {
                // A map saved without an image must not show the image of an older save.
                File.Delete(imagePath);
            }
        }

        public UniTask<byte[]> PrepareMapFormatForSaving(MapFormat map, AdventureMapFormatImage image, int humanPlayers, int aiPlayers, CancellationToken cancellationToken = default)
        {
            // Checked before the metadata is touched, so a cancelled save leaves the map
            // unchanged; no later step checks again.
            cancellationToken.ThrowIfCancellationRequested();

            map.Metadata.HumanPlayers = humanPlayers;
            map.Metadata.AIPlayers = aiPlayers;
            // Players is the sum; for example, 2 human and 3 AI players give 5.
            map.Metadata.Players = humanPlayers + aiPlayers;

            return UniTask.FromResult(MapFileFormat.ToBytes(map));
        }

        public UniTask<bool> Exists(LevelType levelType, string levelName, CancellationToken cancellationToken = default)
        {
            // Looks only for the map file; an image file on its own does not count.
            return UniTask.FromResult(File.Exists(GetMapPath(levelType, levelName)));
        }

        public UniTask<MapFormat> Load(FileSystemPath path, CancellationToken cancellationToken = default, bool ensureCompatibility = false)
        {
            cancellationToken.ThrowIfCancellationRequested();

            string mapPath = path.Path;

            // An empty path, a missing file, or bytes that do not parse all give null.
            if (string.IsNullOrEmpty(mapPath) || !File.Exists(mapPath))
            {
                return UniTask.FromResult<MapFormat>(null);
            }

            MapFormat map = MapFileFormat.FromBytes(File.ReadAllBytes(mapPath));

            if (map == null)
            {
                Debug.LogWarning($"{mapPath} is not a map file");
                return UniTask.FromResult<MapFormat>(null);
            }

            if (ensureCompatibility)
            {
                _mapCompatibilityManager.EnsureCompatibility(map, true);
            }

            string imagePath = Path.ChangeExtension(mapPath, MapFileFormat.ImageExtension);

            if (File.Exists(imagePath))
            {
                // The 2x2 size is a placeholder, which LoadImage replaces with the image's own
                // size.
                Texture2D texture = new Texture2D(2, 2);

                // An image that fails to decode is skipped, and the map loads without it.
                if (texture.LoadImage(File.ReadAllBytes(imagePath)))
                {
                    map.Metadata.Image = new AdventureMapFormatImage(texture, AdventureMapFormatImage.ImageType.Minimap);
                }
            }

            return UniTask.FromResult(map);
        }

        public FileSystemPath GetFilePath(LevelType levelType, string levelName)
        {
            return new FileSystemPath(GetMapPath(levelType, levelName));
        }

        public UniTask List(LevelType levelType, List<FileSystemPath> files, CancellationToken cancellationToken = default)
        {
            string folder = GetFolder(levelType);

            if (Directory.Exists(folder))
            {
                // The ordinal sort gives the same order under every culture. Files are appended
                // without clearing the caller's list first, and a missing folder adds nothing.
                foreach (string file in Directory.GetFiles(folder, "*" + MapFileFormat.MapExtension).OrderBy(x => x, StringComparer.Ordinal))
                {
                    files.Add(new FileSystemPath(file));
                }
            }

            return UniTask.CompletedTask;
        }

        private static string GetFolder(LevelType levelType)
        {
            return Path.Combine(Application.persistentDataPath, MapsFolder, levelType.ToString());
        }

        private static string GetMapPath(LevelType levelType, string levelName)
        {
            return Path.Combine(GetFolder(levelType), levelName + MapFileFormat.MapExtension);
        }
    }
}
