// Stand-in for UnityEngine's Time: the clock that EngineHost.RunFrame advances by a fixed step.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get; private set; }

        public static float unscaledDeltaTime { get; private set; }

        public static float time { get; private set; }

        public static int frameCount { get; private set; }

        internal static void Reset()
        {
            deltaTime = 0f;
            unscaledDeltaTime = 0f;
            time = 0f;
            frameCount = 0;
        }

        internal static void Advance(float step)
        {
            // deltaTime always equals unscaledDeltaTime here; there is no Time.timeScale.
            deltaTime = step;
            unscaledDeltaTime = step;
            time += step;
            frameCount++;
        }
    }
}
