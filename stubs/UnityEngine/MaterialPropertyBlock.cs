// Stand-in for UnityEngine's MaterialPropertyBlock: per-renderer shader values, held by property id.
namespace UnityEngine
{
    using System.Collections.Generic;

    public sealed class MaterialPropertyBlock
    {
        internal readonly Dictionary<int, object> Values = new Dictionary<int, object>();

        public void SetFloat(int nameID, float value)
        {
            Values[nameID] = value;
        }

        public void SetColor(int nameID, Color value)
        {
            Values[nameID] = value;
        }
    }
}
