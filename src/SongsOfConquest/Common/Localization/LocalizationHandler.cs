/*
 * Loads every language JSON file in a folder at construction, keyed by each file's code, and makes
 * sure an English fallback exists even if its file is missing. The active language comes from the
 * stored player preference; every lookup tries it first, then English. Formatting falls back from
 * positional to named placeholders. The language is selected during construction, so
 * OnLanguageChanged handlers attached afterwards receive no event for that choice.
 */
namespace SongsOfConquest.Common.Localization
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using Newtonsoft.Json;
    using UnityEngine;

    /// <summary>
    /// Strings shipped as one JSON file per language in <c>Data/Localization/</c> beside the
    /// program. The language is the one stored in PlayerPrefs under <see cref="LanguagePrefKey"/>
    /// (English by default); a key missing in it falls back to English.
    /// </summary>
    public class LocalizationHandler : ILocalizationHandler
    {
        public const string LanguagePrefKey = "Language";
        public const string DefaultLanguageCode = "en";

        private static readonly string[] BuiltInPrefixes = { "LevelEditor/", "Common/" };

        private readonly Dictionary<string, LanguageFile> _languages = new Dictionary<string, LanguageFile>();
        private LanguageFile _current;
        private LanguageFile _fallback;

        public LocalizationHandler() : this(DefaultFolder)
        {
        }

        public LocalizationHandler(string folder)
        {
            if (Directory.Exists(folder))
            {
                // Files are read in name order, so when two files declare the same code the later
                // file replaces the earlier one.
                foreach (var path in Directory.GetFiles(folder, "*.json").OrderBy(x => x))
                {
                    // A file that fails to read or parse is logged and skipped; the other files
                    // still load.
                    try
                    {
                        var file = JsonConvert.DeserializeObject<LanguageFile>(File.ReadAllText(path));
                        // A file without its own code takes its file name; e.g. fr.json gets code
                        // fr.
                        file.Code ??= Path.GetFileNameWithoutExtension(path);
                        file.Strings ??= new Dictionary<string, string>();
                        _languages[file.Code] = file;
                    }
                    catch (Exception e)
                    {
                        UnityEngine.Debug.LogWarning($"Could not read strings file {path}: {e.Message}");
                    }
                }
            }

            // Without an en file an empty English language is made, so lookups can always consult
            // a fallback without a null check.
            _fallback = _languages.TryGetValue(DefaultLanguageCode, out var english)
                ? english
                : new LanguageFile { Code = DefaultLanguageCode, Name = "English", Culture = "en-US", Strings = new Dictionary<string, string>() };
            _languages[_fallback.Code] = _fallback;

            var code = PlayerPrefs.GetString(LanguagePrefKey, DefaultLanguageCode);
            // An unknown stored code selects English without any message.
            Select(_languages.TryGetValue(code, out var chosen) ? chosen : _fallback);
        }

        /// <summary>The shipped strings folder beside the program.</summary>
        public static string DefaultFolder => Path.Combine(ContentJson.DataFolder, "Localization");

        public Language CurrentLanguage { get; private set; }

        public Action OnLanguageChanged { get; set; }

        public string GetText(string key, params object[] args)
        {
            if (key == null)
            {
                return string.Empty;
            }

            // An unknown key returns the key itself, so a missing string still shows something
            // recognizable.
            var text = Lookup(key) ?? key;
            if (args == null || args.Length == 0)
            {
                return text;
            }

            try
            {
                return string.Format(text, args);
            }
            catch (FormatException)
            {
                // Positional formatting failed, so exactly one argument is treated as an object of
                // named values; e.g. "{count} left" with new { count = 3 } gives "3 left". With
                // more arguments the text is returned unformatted.
                return args.Length == 1 ? FillNamed(text, args[0]) : text;
            }
        }

        public string TryGetText(string key, string fallback = "")
        {
            return Lookup(key) ?? fallback;
        }

        public string GetPluralText(string key, int count)
        {
            // Any count other than 1, including 0 and negatives, uses key/Plural when present;
            // otherwise the singular text, or the key itself, is returned.
            if (count != 1 && key != null && Lookup(key + "/Plural") is string plural)
            {
                return plural;
            }

            return GetText(key);
        }

        public bool HasKey(string key)
        {
            return Lookup(key) != null;
        }

        public IEnumerable<string> GetAllKeys(bool includeBuiltIn)
        {
            return _current.Strings.Keys.Union(_fallback.Strings.Keys)
                .Where(key => includeBuiltIn || !BuiltInPrefixes.Any(key.StartsWith));
        }

        private string Lookup(string key)
        {
            // Null and empty keys never match, so HasKey is false for them.
            if (string.IsNullOrEmpty(key))
            {
                return null;
            }

            if (_current.Strings.TryGetValue(key, out var text) || _fallback.Strings.TryGetValue(key, out text))
            {
                return text;
            }

            return null;
        }

        /// <summary>
        /// Fills the named placeholders of a text whose caller passes one object, e.g.
        /// <c>new { type = name }</c> for "Type: {type}"; an unknown name stays as written.
        /// </summary>
        private static string FillNamed(string text, object values)
        {
            // Property names are matched exactly and case-sensitively; a null object or a null
            // property value also leaves the braces in place.
            return Regex.Replace(text, @"\{(\w+)\}",
                match => values?.GetType().GetProperty(match.Groups[1].Value)?.GetValue(values)?.ToString() ?? match.Value);
        }

        private void Select(LanguageFile file)
        {
            _current = file;
            CultureInfo culture;
            try
            {
                // A missing culture name defaults to en-US; an unknown one becomes the invariant
                // culture instead of failing.
                culture = CultureInfo.GetCultureInfo(file.Culture ?? "en-US");
            }
            catch (CultureNotFoundException)
            {
                culture = CultureInfo.InvariantCulture;
            }

            // A language without a display name shows its code instead.
            CurrentLanguage = new Language(file.Code, file.Name ?? file.Code, culture);
            OnLanguageChanged?.Invoke();
        }

        private class LanguageFile
        {
            public string Code;
            public string Name;
            public string Culture;
            public Dictionary<string, string> Strings;
        }
    }
}
