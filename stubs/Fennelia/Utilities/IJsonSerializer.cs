// Replacement for the maker's framework JSON serializer interface.
namespace Fennelia.Utilities
{
    public interface IJsonSerializer
    {
        string ToJson(object value);
        T FromJson<T>(string json);
        /// <summary>Writes the values in json into the existing object.</summary>
        void FromJsonOverwrite(string json, object target);
    }
}
