// Stand-in for UnityEngine's LayerMask: the project's named layers.
namespace UnityEngine
{
    using System;

    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] _layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Lightmap" };

        public static int NameToLayer(string layerName) => Array.IndexOf(_layerNames, layerName);
    }
}
