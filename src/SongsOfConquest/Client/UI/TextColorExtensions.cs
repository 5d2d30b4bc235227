namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// Wraps a text in a rich-text colour tag of one of the interface's named text colours, e.g.
    /// "12".White() gives "&lt;color=#FFFFFF&gt;12&lt;/color&gt;".
    /// </summary>
    public static class TextColorExtensions
    {
        public static string White(this string text)
        {
            return Colorize(text, "FFFFFF");
        }

        public static string Grey(this string text)
        {
            return Colorize(text, "9A9A9A");
        }

        /// <summary>
        /// The colour of values in statistics.
        /// </summary>
        public static string StatsRed(this string text)
        {
            return Colorize(text, "D9573B");
        }

        public static string WarmStone(this string text)
        {
            return Colorize(text, "D6C7A8");
        }

        private static string Colorize(string text, string hex)
        {
            return "<color=#" + hex + ">" + text + "</color>";
        }
    }
}
