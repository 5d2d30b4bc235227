// Stand-in for Quantum Console's CommandDescriptionAttribute: a command's help text (here it also marks the method as a command).
namespace QFSW.QC
{
    using System;

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class CommandDescriptionAttribute : Attribute
    {
        public CommandDescriptionAttribute(string description)
        {
            Description = description ?? string.Empty;
        }

        public string Description { get; }
    }
}
