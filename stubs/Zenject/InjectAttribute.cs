// Replacement for Zenject's InjectAttribute: marks constructors, fields, properties, methods and parameters to inject.
using System;

namespace Zenject
{
    /// <summary>
    /// Marks a member that the container fills. <see cref="Id"/> picks the binding made with the
    /// same id; <see cref="Optional"/> leaves the member as it is when nothing is bound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Parameter
                    | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
    public class InjectAttribute : Attribute
    {
        public object Id { get; set; }

        public bool Optional { get; set; }
    }
}
