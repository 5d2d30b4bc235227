// Stand-in for Unity.Mathematics' math: the real functions the callers use.
namespace Unity.Mathematics
{
    using System;

    public static class math
    {
        public static int abs(int x) => Math.Abs(x);

        public static int min(int x, int y) => Math.Min(x, y);

        public static int max(int x, int y) => Math.Max(x, y);

        public static float max(float x, float y) => Math.Max(x, y);

        /// <summary>Rounds half to even, as the real math.round does.</summary>
        public static float round(float x) => MathF.Round(x);

        public static float floor(float x) => MathF.Floor(x);
    }
}
