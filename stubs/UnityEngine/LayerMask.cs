// Stand-in for UnityEngine's LayerMask: a layer bit mask, with the project's named layers.
namespace UnityEngine
{
    using System;

    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] _layerNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "", "Lightmap" };

        private int m_Mask;

        public int value
        {
            get { return m_Mask; }
            set { m_Mask = value; }
        }

        public static int NameToLayer(string layerName) => Array.IndexOf(_layerNames, layerName);

        public static string LayerToName(int layer) => layer >= 0 && layer < _layerNames.Length ? _layerNames[layer] : string.Empty;

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string layerName in layerNames)
            {
                int layer = NameToLayer(layerName);
                if (layer >= 0)
                {
                    mask |= 1 << layer;
                }
            }
            return mask;
        }

        public static implicit operator int(LayerMask mask) => mask.m_Mask;

        public static implicit operator LayerMask(int intVal) => new LayerMask { m_Mask = intVal };
    }
}
