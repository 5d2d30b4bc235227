namespace SongsOfConquest.Common.Localization
{
    using System.Globalization;

    /// <summary>
    /// A language the strings are shipped in.
    /// </summary>
    public class Language
    {
        public Language(string languageCode, string name, CultureInfo dateFormat)
        {
            LanguageCode = languageCode;
            Name = name;
            DateFormat = dateFormat;
        }

        /// <summary>Short code, also the name of the strings file, e.g. "en".</summary>
        public string LanguageCode { get; }

        /// <summary>The language's own name, e.g. "English".</summary>
        public string Name { get; }

        /// <summary>Formats dates the way the language writes them.</summary>
        public CultureInfo DateFormat { get; }
    }
}
