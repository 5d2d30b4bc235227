// Replacement for Zenject's Preserve attribute: keeps code from being stripped; nothing to do here.
using System;

namespace Zenject.Internal
{
    [AttributeUsage(AttributeTargets.All, Inherited = false)]
    public sealed class PreserveAttribute : Attribute
    {
    }
}
