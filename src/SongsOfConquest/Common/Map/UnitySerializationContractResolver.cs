/*
 * Builds the JSON settings that ObjectSerializer uses for field values. When Newtonsoft needs a
 * type's contract, GetSerializableMembers picks the members and CreateProperty turns each into a
 * property that is both read and written. Properties are only chosen when the type yields no field
 * at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Writes objects the way the engine serializes them: public fields and fields marked
    /// [SerializeField], including those of base classes, and no properties. A type with no such
    /// field (a value type that keeps its state behind properties) falls back to its public
    /// read-write properties. References to engine objects are not written.
    /// </summary>
    internal class UnitySerializationContractResolver : DefaultContractResolver
    {
        /// <summary>
        /// Auto adds a type name only where a value's type differs from the declared one; Replace
        /// builds fresh collections and objects on reading instead of filling the ones the field
        /// initializers made.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnitySerializationContractResolver(),
            TypeNameHandling = TypeNameHandling.Auto,
            ConstructorHandling = ConstructorHandling.AllowNonPublicDefaultConstructor,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore
        };

        protected override List<MemberInfo> GetSerializableMembers(Type objectType)
        {
            List<MemberInfo> members = new List<MemberInfo>();
            HashSet<string> names = new HashSet<string>();

            // Walks from the type up its base chain, stopping before object; DeclaredOnly keeps
            // each level to the fields it declares itself.
            for (Type type = objectType; type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool serialized = field.IsPublic || field.IsDefined(typeof(SerializeField), true);

                    if (!serialized || field.IsInitOnly || field.IsDefined(typeof(NonSerializedAttribute), true) || field.IsDefined(typeof(JsonIgnoreAttribute), true))
                    {
                        continue;
                    }

                    // The derived class is visited first, so a base field with the same name is
                    // skipped.
                    if (typeof(UnityEngine.Object).IsAssignableFrom(field.FieldType) || !names.Add(field.Name))
                    {
                        continue;
                    }

                    members.Add(field);
                }
            }

            // Reached only when no level of the chain gave a field.
            if (members.Count == 0)
            {
                members.AddRange(objectType.GetProperties(BindingFlags.Instance | BindingFlags.Public)
                                           .Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0 && !x.IsDefined(typeof(JsonIgnoreAttribute), true)));
            }

            return members;
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            JsonProperty property = base.CreateProperty(member, memberSerialization);
            // Forced so that private [SerializeField] fields are read and set as well.
            property.Readable = true;
            property.Writable = true;
            return property;
        }
    }
}
