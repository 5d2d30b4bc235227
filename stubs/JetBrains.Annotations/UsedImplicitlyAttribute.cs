// Stand-in for JetBrains.Annotations' UsedImplicitlyAttribute: a code-analysis hint with no effect.
namespace JetBrains.Annotations
{
    using System;

    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = true)]
    public sealed class UsedImplicitlyAttribute : Attribute
    {
    }
}
