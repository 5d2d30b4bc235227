// Stand-in for UnityEngine's Preserve attribute: keeps code from being stripped; nothing to do here.
namespace UnityEngine.Scripting
{
    using System;

    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
