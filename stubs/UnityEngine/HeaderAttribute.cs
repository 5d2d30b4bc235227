// Stand-in for UnityEngine's Header attribute: an inspector caption (no inspector here).
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }
}
