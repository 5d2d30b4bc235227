// Stand-in for UnityEngine's SerializeField attribute: marks a private field as serialized (cloned by Instantiate, filled with a blank when it enters a scene).
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
