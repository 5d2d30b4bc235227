// Stand-in for UnityEngine's CreateAssetMenu attribute: an editor menu entry for an asset type; holds its values.
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }

        public string menuName { get; set; }
    }
}
