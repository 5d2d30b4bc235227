// Stand-in for UnityEngine's Shader: a named shader (compiles nothing) and property ids.
namespace UnityEngine
{
    using System.Collections.Generic;

    public sealed class Shader : Object
    {
        private static readonly Dictionary<string, int> _propertyIds = new Dictionary<string, int>();

        internal Shader()
        {
        }

        public static Shader Find(string name)
        {
            // Never null here; Unity returns null for an unknown name.
            return new Shader { name = name };
        }

        public static int PropertyToID(string name)
        {
            if (!_propertyIds.TryGetValue(name, out int id))
            {
                id = _propertyIds.Count + 1;
                _propertyIds[name] = id;
            }
            return id;
        }
    }
}
