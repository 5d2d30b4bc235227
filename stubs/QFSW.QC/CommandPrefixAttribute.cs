// Stand-in for Quantum Console's CommandPrefixAttribute: a prefix put before the names of every command in the class.
namespace QFSW.QC
{
    using System;

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false, Inherited = false)]
    public sealed class CommandPrefixAttribute : Attribute
    {
        public CommandPrefixAttribute(string prefix = "")
        {
            Prefix = prefix ?? string.Empty;
        }

        public string Prefix { get; }
    }
}
