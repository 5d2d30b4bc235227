// Stand-in for the Unity engine's serializer rules: which fields of an object Unity would serialize.
namespace UnityEngine
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;

    internal static class SerializationRules
    {
        private static readonly Dictionary<Type, FieldInfo[]> _fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// The serialized instance fields of a type and its bases (public or [SerializeField], not
        /// [NonSerialized], readonly or static, of a type Unity serializes), engine base classes excluded.
        /// </summary>
        internal static FieldInfo[] GetSerializedFields(Type type)
        {
            if (_fields.TryGetValue(type, out FieldInfo[] fields))
            {
                return fields;
            }
            List<FieldInfo> result = new List<FieldInfo>();
            for (Type current = type; current != null && !IsEngineBase(current); current = current.BaseType)
            {
                foreach (FieldInfo field in current.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (IsSerialized(field))
                    {
                        result.Add(field);
                    }
                }
            }
            fields = result.ToArray();
            _fields[type] = fields;
            return fields;
        }

        internal static bool IsSerializableType(Type type)
        {
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || typeof(Object).IsAssignableFrom(type))
            {
                return true;
            }
            if (type.IsArray)
            {
                // This recursion accepts nested arrays or lists, though Unity does not serialize
                // an array or list whose elements are arrays or lists.
                return type.GetArrayRank() == 1 && IsSerializableType(type.GetElementType());
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(type.GetGenericArguments()[0]);
            }
            // Any struct counts here, while Unity serializes a custom struct only when it is
            // marked [Serializable].
            if (type.IsValueType)
            {
                return true;
            }
            return IsSerializableClass(type);
        }

        internal static bool IsSerializableClass(Type type)
        {
            return type.IsClass
                && !type.IsAbstract
                && !typeof(Delegate).IsAssignableFrom(type)
                && type.IsDefined(typeof(SerializableAttribute), false)
                && (type.Namespace == null || !type.Namespace.StartsWith("System", StringComparison.Ordinal));
        }

        private static bool IsSerialized(FieldInfo field)
        {
            if (field.IsStatic || field.IsInitOnly || field.IsLiteral || field.IsNotSerialized)
            {
                return false;
            }
            if (!field.IsPublic && !field.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(field.FieldType);
        }

        private static bool IsEngineBase(Type type)
        {
            return type == typeof(Object) || type == typeof(Component) || type == typeof(Behaviour)
                || type == typeof(MonoBehaviour) || type == typeof(ScriptableObject) || type == typeof(object);
        }
    }
}
