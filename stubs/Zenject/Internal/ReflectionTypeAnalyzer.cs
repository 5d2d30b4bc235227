// Replacement for Zenject's ReflectionTypeAnalyzer: finds, once per type, the constructor and the [Inject] members to fill.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Zenject.Internal
{
    /// <summary>
    /// Reads a type the way Zenject does: the [Inject] constructor, else the only constructor,
    /// else the only public one, else the one with the fewest parameters; the [Inject] fields and
    /// properties of every class in the hierarchy (base first); then the [Inject] methods (base first).
    /// </summary>
    internal static class ReflectionTypeAnalyzer
    {
        private const BindingFlags DeclaredInstance =
            BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, InjectTypeInfo> _cache = new Dictionary<Type, InjectTypeInfo>();

        public static InjectTypeInfo GetInfo(Type type)
        {
            lock (_cache)
            {
                if (!_cache.TryGetValue(type, out InjectTypeInfo info))
                {
                    info = Analyze(type);
                    _cache.Add(type, info);
                }
                return info;
            }
        }

        private static InjectTypeInfo Analyze(Type type)
        {
            var info = new InjectTypeInfo();

            info.Constructor = FindConstructor(type);
            info.ConstructorParameters = info.Constructor == null
                ? Array.Empty<InjectableMember>()
                : info.Constructor.GetParameters().Select(CreateParameterMember).ToArray();

            var hierarchy = new List<Type>();
            for (Type current = type; current != null && current != typeof(object); current = current.BaseType)
            {
                hierarchy.Insert(0, current);
            }

            var members = new List<InjectableMember>();
            var methods = new List<InjectMethod>();
            foreach (Type level in hierarchy)
            {
                foreach (FieldInfo field in level.GetFields(DeclaredInstance))
                {
                    InjectAttribute attribute = field.GetCustomAttribute<InjectAttribute>();
                    if (attribute != null)
                    {
                        members.Add(new InjectableMember
                        {
                            MemberType = field.FieldType,
                            Name = field.Name,
                            Id = attribute.Id,
                            Optional = attribute.Optional,
                            Setter = field.SetValue,
                        });
                    }
                }

                foreach (PropertyInfo property in level.GetProperties(DeclaredInstance))
                {
                    InjectAttribute attribute = property.GetCustomAttribute<InjectAttribute>();
                    if (attribute != null)
                    {
                        members.Add(new InjectableMember
                        {
                            MemberType = property.PropertyType,
                            Name = property.Name,
                            Id = attribute.Id,
                            Optional = attribute.Optional,
                            Setter = CreatePropertySetter(level, property),
                        });
                    }
                }

                foreach (MethodInfo method in level.GetMethods(DeclaredInstance))
                {
                    if (method.GetCustomAttribute<InjectAttribute>() != null)
                    {
                        methods.Add(new InjectMethod
                        {
                            Method = method,
                            Parameters = method.GetParameters().Select(CreateParameterMember).ToArray(),
                        });
                    }
                }
            }

            info.Members = members.ToArray();
            info.Methods = methods.ToArray();
            return info;
        }

        private static ConstructorInfo FindConstructor(Type type)
        {
            if (type.IsAbstract || type.IsInterface)
            {
                return null;
            }

            ConstructorInfo[] constructors = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (constructors.Length == 0)
            {
                return null;
            }
            if (constructors.Length == 1)
            {
                return constructors[0];
            }

            ConstructorInfo marked = constructors.SingleOrDefault(c => c.GetCustomAttribute<InjectAttribute>() != null);
            if (marked != null)
            {
                return marked;
            }

            ConstructorInfo[] publicConstructors = constructors.Where(c => c.IsPublic).ToArray();
            if (publicConstructors.Length == 1)
            {
                return publicConstructors[0];
            }

            return constructors.OrderBy(c => c.GetParameters().Length).First();
        }

        private static InjectableMember CreateParameterMember(ParameterInfo parameter)
        {
            InjectAttribute attribute = parameter.GetCustomAttribute<InjectAttribute>();
            return new InjectableMember
            {
                MemberType = parameter.ParameterType,
                Name = parameter.Name,
                Id = attribute?.Id,
                Optional = (attribute != null && attribute.Optional) || parameter.HasDefaultValue,
                HasDefaultValue = parameter.HasDefaultValue,
                DefaultValue = parameter.HasDefaultValue ? parameter.DefaultValue : null,
            };
        }

        private static Action<object, object> CreatePropertySetter(Type declaringType, PropertyInfo property)
        {
            MethodInfo setter = property.GetSetMethod(true);
            if (setter != null)
            {
                return (target, value) => setter.Invoke(target, new[] { value });
            }

            // A get-only auto property keeps its value in a compiler-made field.
            FieldInfo backingField = declaringType.GetField("<" + property.Name + ">k__BackingField", DeclaredInstance);
            if (backingField == null)
            {
                throw new ZenjectException($"Property '{property.Name}' of '{declaringType.Name}' is marked [Inject] but has no setter.");
            }
            return backingField.SetValue;
        }

        /// <summary>What the container needs to build and fill one type.</summary>
        internal sealed class InjectTypeInfo
        {
            public ConstructorInfo Constructor;
            public InjectableMember[] ConstructorParameters;
            public InjectableMember[] Members;
            public InjectMethod[] Methods;

            public bool HasMembersToInject => Members.Length > 0 || Methods.Length > 0;
        }

        /// <summary>One constructor or method parameter, field or property to fill.</summary>
        internal sealed class InjectableMember
        {
            public Type MemberType;
            public string Name;
            public object Id;
            public bool Optional;
            public bool HasDefaultValue;
            public object DefaultValue;
            public Action<object, object> Setter;
        }

        /// <summary>A method marked [Inject], called after the fields and properties are set.</summary>
        internal sealed class InjectMethod
        {
            public MethodInfo Method;
            public InjectableMember[] Parameters;
        }
    }
}
