// Replacement for the maker's framework game config: values read from Data/GameConfig.json (a flat object of dotted keys).
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using SongsOfConquest.Common.Economy.Cost;
using UnityEngine;

namespace Fennelia.GameConfig
{
    /// <summary>
    /// Reads the shipped config once. A key is looked up as written ("mapEditor.showBandaid");
    /// a cost is a JSON object in the shape of the game's Cost.
    /// </summary>
    public class JsonGameConfig : IGameConfig
    {
        private readonly Dictionary<string, JToken> _values = new Dictionary<string, JToken>();

        public static string DefaultPath => Path.Combine(AppContext.BaseDirectory, "Data", "GameConfig.json");

        public JsonGameConfig()
        {
            string path = DefaultPath;
            if (!File.Exists(path))
            {
                Debug.LogWarning($"Game config not found at {path}; defaults are used.");
                return;
            }

            JObject root = JObject.Parse(File.ReadAllText(path));
            foreach (KeyValuePair<string, JToken> pair in root)
            {
                _values[pair.Key] = pair.Value;
            }
        }

        public T GetValue<T>(string key, T defaultValue = default)
        {
            if (TryRead(key, out T value))
            {
                return value;
            }

            Debug.LogWarning($"Game config has no value '{key}' of type {typeof(T).Name}; using {defaultValue}.");
            return defaultValue;
        }

        public T TryGetValue<T>(string key, T defaultValue = default)
        {
            return TryRead(key, out T value) ? value : defaultValue;
        }

        public Cost GetCost(string key)
        {
            if (_values.TryGetValue(key, out JToken token))
            {
                return token.ToObject<Cost>(JsonSerializer.CreateDefault());
            }

            Debug.LogWarning($"Game config has no cost '{key}'.");
            return new Cost();
        }

        private bool TryRead<T>(string key, out T value)
        {
            value = default;
            if (!_values.TryGetValue(key, out JToken token))
            {
                return false;
            }

            try
            {
                value = token.ToObject<T>();
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
