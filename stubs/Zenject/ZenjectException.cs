// Replacement for Zenject's ZenjectException: thrown when a binding or an injection cannot be met.
using System;

namespace Zenject
{
    public class ZenjectException : Exception
    {
        public ZenjectException(string message) : base(message)
        {
        }
    }
}
