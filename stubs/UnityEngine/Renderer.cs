// Stand-in for UnityEngine's Renderer: holds its material and property block; draws nothing.
namespace UnityEngine
{
    using System.Collections.Generic;

    public class Renderer : Component
    {
        private readonly Dictionary<int, object> _propertyValues = new Dictionary<int, object>();

        /// <summary>
        /// Returns the stored reference; Unity clones the shared material on first read.
        /// </summary>
        public Material material { get; set; }

        public void GetPropertyBlock(MaterialPropertyBlock properties)
        {
            properties.Values.Clear();
            foreach (KeyValuePair<int, object> pair in _propertyValues)
            {
                properties.Values[pair.Key] = pair.Value;
            }
        }

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            _propertyValues.Clear();
            foreach (KeyValuePair<int, object> pair in properties.Values)
            {
                _propertyValues[pair.Key] = pair.Value;
            }
        }
    }
}
