using System.Text;
using Newtonsoft.Json;
using SongsOfConquest.Common.Map;

namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// The text of a map file: the MapFormat as indented JSON in UTF-8.
    /// </summary>
    internal static class MapFileFormat
    {
        public const string MapExtension = ".json";
        public const string ImageExtension = ".png";

        public static byte[] ToBytes(MapFormat map)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(map, Formatting.Indented, UnitySerializationContractResolver.Settings));
        }

        /// <summary>
        /// Returns null for bytes that are not a map.
        /// </summary>
        public static MapFormat FromBytes(byte[] data)
        {
            try
            {
                MapFormat map = JsonConvert.DeserializeObject<MapFormat>(Encoding.UTF8.GetString(data), UnitySerializationContractResolver.Settings);
                return map?.Metadata != null && map.Contents != null ? map : null;
            }
            catch (JsonException)
            {
                return null;
            }
        }
    }
}
