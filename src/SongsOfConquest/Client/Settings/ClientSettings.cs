/*
 * Keeps a few client and level editor preferences in a JSON file under the persistent data path.
 * The constructor loads the file; when it is missing or cannot be read or parsed, defaults are
 * used and written out. Every property setter saves the whole settings object at once. Read and
 * write failures are logged as warnings and never thrown.
 */
namespace SongsOfConquest.Client.Settings
{
    using System;
    using System.IO;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Converters;
    using UnityEngine;

    /// <summary>
    /// Client settings kept in <c>client_settings.json</c> under the persistent data path. The file
    /// is written with the defaults the first time and again whenever a setting changes.
    /// </summary>
    public class ClientSettings : IClientSettings
    {
        public const string FileName = "client_settings.json";

        private readonly Data _data;

        public ClientSettings()
        {
            _data = Read();
            if (_data == null)
            {
                _data = new Data();
                Write();
            }
            // A file holding "Debug": null would leave this field null after reading, so it is
            // filled here to keep Debug non-null.
            _data.Debug ??= new DebugSettings();
        }

        public DebugSettings Debug => _data.Debug;

        public bool LevelEditorAutoLoadPrevious
        {
            get => _data.LevelEditorAutoLoadPrevious;
            // Each set writes the file at once, even when the value is unchanged.
            set { _data.LevelEditorAutoLoadPrevious = value; Write(); }
        }

        public bool LevelEditorShowGizmos
        {
            get => _data.LevelEditorShowGizmos;
            set { _data.LevelEditorShowGizmos = value; Write(); }
        }

        public bool AllowLargerStackSizesInLevelEditor
        {
            get => _data.AllowLargerStackSizesInLevelEditor;
            set { _data.AllowLargerStackSizesInLevelEditor = value; Write(); }
        }

        private static string FilePath => Path.Combine(Application.persistentDataPath, FileName);

        /// <summary>
        /// Output is indented and enums are written by name rather than number, so the file stays
        /// readable by hand.
        /// </summary>
        private static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
        {
            Formatting = Formatting.Indented,
            Converters = { new StringEnumConverter() },
        };

        private static Data Read()
        {
            try
            {
                // Returns null both for a missing file and for a file whose content is the JSON
                // null, and the constructor then rewrites the defaults in either case.
                return File.Exists(FilePath) ? JsonConvert.DeserializeObject<Data>(File.ReadAllText(FilePath), JsonSettings) : null;
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning($"Could not read {FilePath}: {e.Message}");
                return null;
            }
        }

        private void Write()
        {
            try
            {
                Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(_data, JsonSettings));
            }
            catch (Exception e)
            {
                UnityEngine.Debug.LogWarning($"Could not write {FilePath}: {e.Message}");
            }
        }

        private class Data
        {
            public DebugSettings Debug = new DebugSettings();
            public bool LevelEditorAutoLoadPrevious = true;
            public bool LevelEditorShowGizmos = true;
            public bool AllowLargerStackSizesInLevelEditor;
        }
    }
}
