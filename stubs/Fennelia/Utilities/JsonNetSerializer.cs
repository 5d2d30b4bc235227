// Replacement for the maker's framework JSON serializer: hands on to Newtonsoft.Json with the engine's field rules.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using UnityEngine;

namespace Fennelia.Utilities
{
    /// <summary>
    /// JSON through Newtonsoft.Json. Like the engine's serializer it writes public fields and
    /// [SerializeField] private fields; engine and math value types (vectors, colours...) are
    /// written by their public fields, or by their public read-write properties when they have none.
    /// </summary>
    public class JsonNetSerializer : IJsonSerializer
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new EngineContractResolver(),
            ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
            ObjectCreationHandling = ObjectCreationHandling.Replace,
        };

        public string ToJson(object value)
        {
            return JsonConvert.SerializeObject(value, Settings);
        }

        public T FromJson<T>(string json)
        {
            return JsonConvert.DeserializeObject<T>(json, Settings);
        }

        public void FromJsonOverwrite(string json, object target)
        {
            JsonConvert.PopulateObject(json, target, Settings);
        }

        private class EngineContractResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type objectType)
            {
                string ns = objectType.Namespace ?? string.Empty;
                if (objectType.IsValueType && (ns.StartsWith("UnityEngine") || ns.StartsWith("Unity.Mathematics")))
                {
                    List<MemberInfo> fields = objectType.GetFields(BindingFlags.Public | BindingFlags.Instance).Cast<MemberInfo>().ToList();
                    // A type that keeps its state behind properties (Vector2Int) is written by its
                    // public read-write properties.
                    return fields.Count > 0
                        ? fields
                        : objectType.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                                    .Where(x => x.CanRead && x.CanWrite && x.GetIndexParameters().Length == 0)
                                    .Cast<MemberInfo>().ToList();
                }

                List<MemberInfo> members = base.GetSerializableMembers(objectType);
                for (Type type = objectType; type != null && type != typeof(object); type = type.BaseType)
                {
                    foreach (FieldInfo field in type.GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsDefined(typeof(SerializeField), true) && !members.Contains(field))
                        {
                            members.Add(field);
                        }
                    }
                }

                return members;
            }

            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
            {
                JsonProperty property = base.CreateProperty(member, memberSerialization);
                if (member is FieldInfo field && field.IsDefined(typeof(SerializeField), true))
                {
                    property.Readable = true;
                    property.Writable = true;
                }

                return property;
            }
        }
    }
}
