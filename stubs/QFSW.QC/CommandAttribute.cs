// Stand-in for Quantum Console's CommandAttribute: marks a method as a console command, with an optional name and target kind.
namespace QFSW.QC
{
    using System;

    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class CommandAttribute : Attribute
    {
        public CommandAttribute()
            : this(string.Empty, MonoTargetType.Single)
        {
        }

        public CommandAttribute(string alias)
            : this(alias, MonoTargetType.Single)
        {
        }

        public CommandAttribute(MonoTargetType targetType)
            : this(string.Empty, targetType)
        {
        }

        public CommandAttribute(string alias, MonoTargetType targetType)
        {
            Alias = alias ?? string.Empty;
            MonoTarget = targetType;
        }

        public string Alias { get; }

        public MonoTargetType MonoTarget { get; }
    }
}
