// Replacement for the maker's framework JSON serializer: hands on to Newtonsoft.Json with the engine's field rules.
using Newtonsoft.Json;
using SongsOfConquest.Common.Map;

namespace Fennelia.Utilities
{
    /// <summary>
    /// JSON through Newtonsoft.Json, with the engine's field rules that the maps are written with.
    /// </summary>
    public class JsonNetSerializer : IJsonSerializer
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            ContractResolver = new UnitySerializationContractResolver(),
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
    }
}
