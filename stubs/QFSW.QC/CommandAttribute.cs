// Stand-in for Quantum Console's CommandAttribute: marks a method as a console command under the given name.
namespace QFSW.QC
{
    using System;

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class CommandAttribute : Attribute
    {
        public CommandAttribute(string alias)
        {
            Alias = alias ?? string.Empty;
        }

        public string Alias { get; }
    }
}
