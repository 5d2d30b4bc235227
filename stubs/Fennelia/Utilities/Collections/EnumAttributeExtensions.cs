// Replacement for the maker's framework enum helper: reads an attribute placed on an enum member.
using System;
using System.Reflection;

namespace Fennelia.Utilities.Collections
{
    public static class EnumAttributeExtensions
    {
        /// <summary>The attribute of type T on the enum member, or null when it has none.</summary>
        public static T GetAttributeOfType<T>(this Enum value) where T : Attribute
        {
            FieldInfo field = value.GetType().GetField(value.ToString());
            return field?.GetCustomAttribute<T>(false);
        }
    }
}
