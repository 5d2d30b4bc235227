// Stand-in for UnityEngine's ColorUtility: real conversion of a colour to an HTML hex string.
namespace UnityEngine
{
    public static class ColorUtility
    {
        /// <summary>The colour as six upper-case hex digits RRGGBB, each channel rounded to 0-255.</summary>
        public static string ToHtmlStringRGB(Color color)
        {
            return ToByte(color.r).ToString("X2") + ToByte(color.g).ToString("X2") + ToByte(color.b).ToString("X2");
        }

        private static int ToByte(float channel)
        {
            return Mathf.RoundToInt(Mathf.Clamp01(channel) * 255f);
        }
    }
}
