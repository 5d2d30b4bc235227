// Stand-in for UnityEngine's PlayerPrefs: key/value preferences kept in a JSON file under the data folder.
namespace UnityEngine
{
    using System.Collections.Generic;
    using System.IO;
    using Newtonsoft.Json;

    public static class PlayerPrefs
    {
        private static Dictionary<string, object> _values = new Dictionary<string, object>();

        private static string FilePath
        {
            get { return Path.Combine(EngineHost.DataFolder, "PlayerPrefs.json"); }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return _values.TryGetValue(key, out object value) && value is long number ? (int)number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, (long)value);
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return _values.TryGetValue(key, out object value) && value is string text ? text : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Set(key, value);
        }

        public static void Save()
        {
            if (EngineHost.DataFolder != null)
            {
                File.WriteAllText(FilePath, JsonConvert.SerializeObject(_values, Formatting.Indented));
            }
        }

        internal static void Load()
        {
            _values = File.Exists(FilePath)
                ? JsonConvert.DeserializeObject<Dictionary<string, object>>(File.ReadAllText(FilePath)) ?? new Dictionary<string, object>()
                : new Dictionary<string, object>();
        }

        private static void Set(string key, object value)
        {
            _values[key] = value;
            // Every Set call writes the file at once here, while Unity holds changes in memory
            // until Save or application quit.
            Save();
        }
    }
}
