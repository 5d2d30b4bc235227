// Replacement for the maker's framework plain config lookup interface.
namespace Fennelia.GameConfig
{
    public interface ISimpleGameConfig
    {
        /// <summary>The value under key, or defaultValue when the key is missing or of another type; never logs.</summary>
        T TryGetValue<T>(string key, T defaultValue = default);
    }
}
