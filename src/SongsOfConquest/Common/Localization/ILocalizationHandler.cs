namespace SongsOfConquest.Common.Localization
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Looks up the text of a key in the current language.
    /// </summary>
    public interface ILocalizationHandler
    {
        Language CurrentLanguage { get; }

        Action OnLanguageChanged { get; set; }

        /// <summary>
        /// The text of <paramref name="key"/>, formatted with <paramref name="args"/> when given;
        /// the key itself when there is none.
        /// </summary>
        string GetText(string key, params object[] args);

        /// <summary>
        /// The text of <paramref name="key"/>, or <paramref name="fallback"/> (empty when not given)
        /// when there is none.
        /// </summary>
        string TryGetText(string key, string fallback = "");

        /// <summary>
        /// The text of <paramref name="key"/> in the form for <paramref name="count"/> things: a
        /// count other than one takes the text of "<paramref name="key"/>/Plural" when the language
        /// has it, else the text of <paramref name="key"/>.
        /// </summary>
        string GetPluralText(string key, int count);

        bool HasKey(string key);

        /// <summary>
        /// Every key of the current language; the editor's own interface keys ("LevelEditor/…",
        /// "Common/…") only when <paramref name="includeBuiltIn"/> is set.
        /// </summary>
        IEnumerable<string> GetAllKeys(bool includeBuiltIn);
    }
}
