using System.Globalization;

namespace SongsOfConquest.UI
{
    /// <summary>
    /// How amounts are written in the interface.
    /// </summary>
    public static class NumberFormatExtensions
    {
        /// <summary>
        /// A gold amount with thousands separators, e.g. 12500 gives "12,500".
        /// </summary>
        public static string FormatGold(this int amount)
        {
            return amount.ToString("N0", CultureInfo.InvariantCulture);
        }
    }
}
