// Stand-in for Quantum Console's CommandDescriptionAttribute: a command's help text; here it marks the method as a command (the text is not kept).
namespace QFSW.QC
{
    using System;

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
    public sealed class CommandDescriptionAttribute : Attribute
    {
        public CommandDescriptionAttribute(string description)
        {
        }
    }
}
