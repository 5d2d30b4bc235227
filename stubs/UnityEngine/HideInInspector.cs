// Stand-in for UnityEngine's HideInInspector attribute: marks a field the property panels skip.
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute
    {
    }
}
