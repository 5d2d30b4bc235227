// Stand-in for ALINE's Draw (namespace Drawing): immediate-mode debug drawing; here it draws nothing.
namespace Drawing
{
    using Unity.Mathematics;
    using UnityEngine;

    public static class Draw
    {
        /// <summary>The builder for lines shown in the game view; every call is a no-op.</summary>
        public static CommandBuilder ingame => default;

        public static void CircleXZ(float3 center, float radius, Color color)
        {
        }
    }
}
