using System;
using Newtonsoft.Json;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// JSON text of one field value, written the way the engine serializes objects (fields, not
    /// properties), with the type name added where the value's type differs from the field's.
    /// </summary>
    public class ObjectSerializer : IObjectSerializer
    {
        public string Serialize(object value, Type type)
        {
            return JsonConvert.SerializeObject(value, type, UnitySerializationContractResolver.Settings);
        }

        public object Deserialize(string serialized, Type type)
        {
            if (string.IsNullOrEmpty(serialized))
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject(serialized, type, UnitySerializationContractResolver.Settings);
            }
            catch (JsonException exception)
            {
                Debug.LogWarning($"Could not read '{serialized}' as {type.Name}: {exception.Message}");
                return null;
            }
        }
    }
}
