namespace SongsOfConquest.Common.Localization
{
    /// <summary>
    /// Localizes a key in place, e.g. "Common/Confirm".Localize(localization).
    /// </summary>
    public static class LocalizationExtensions
    {
        /// <summary>
        /// The text of <paramref name="key"/> with <paramref name="args"/> filled in.
        /// </summary>
        public static string Localize(this string key, ILocalizationHandler localization, params object[] args)
        {
            return localization.GetText(key, args);
        }
    }
}
