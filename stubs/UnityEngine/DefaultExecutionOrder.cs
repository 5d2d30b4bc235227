// Stand-in for UnityEngine's DefaultExecutionOrder attribute: orders the awake pass of a scene and the Update calls (lower first).
namespace UnityEngine
{
    using System;

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DefaultExecutionOrder : Attribute
    {
        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }

        public int order { get; }
    }
}
