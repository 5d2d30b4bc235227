// Stand-in for UnityEngine's Header attribute: an inspector caption; holds its text.
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }
}
