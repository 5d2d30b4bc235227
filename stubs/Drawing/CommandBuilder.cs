// Stand-in for ALINE's CommandBuilder (namespace Drawing): accepts the drawing calls the callers make and draws nothing.
namespace Drawing
{
    using System;
    using Unity.Mathematics;
    using UnityEngine;

    public struct CommandBuilder
    {
        public ScopeLineWidth WithLineWidth(float pixels, bool automaticJoins = true)
        {
            return default;
        }

        public void Circle(float3 center, float3 normal, float radius, Color color)
        {
        }

        public void CircleXZ(float3 center, float radius, Color color)
        {
        }

        public void CrossXZ(float3 position, float size, Color color)
        {
        }

        public void SolidPlane(float3 center, float3 normal, float2 size, Color color)
        {
        }

        public void WirePlane(float3 center, float3 normal, float2 size, Color color)
        {
        }

        public void WireTriangle(float3 a, float3 b, float3 c, Color color)
        {
        }

        /// <summary>The line-width scope; disposing it ends the scope.</summary>
        public struct ScopeLineWidth : IDisposable
        {
            public void Dispose()
            {
            }
        }
    }
}
