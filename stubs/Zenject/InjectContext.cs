// Replacement for Zenject's InjectContext: one request to the container (the type, its id, the requesting class).
using System;

namespace Zenject
{
    internal sealed class InjectContext
    {
        public InjectContext(Type memberType, object identifier, Type objectType, string memberName)
        {
            MemberType = memberType;
            Identifier = identifier;
            ObjectType = objectType;
            MemberName = memberName;
        }

        public Type MemberType { get; }

        public object Identifier { get; }

        /// <summary>The class being built or injected, or null for a direct Resolve.</summary>
        public Type ObjectType { get; }

        public string MemberName { get; }
    }
}
