// Replacement for the maker's framework game config interface.
using SongsOfConquest.Common.Economy.Cost;

namespace Fennelia.GameConfig
{
    public interface IGameConfig : ISimpleGameConfig
    {
        /// <summary>The value under key, or defaultValue (with a warning in the log) when the key is missing.</summary>
        T GetValue<T>(string key, T defaultValue = default);

        /// <summary>The cost stored under key; an empty cost when the key is missing.</summary>
        Cost GetCost(string key);
    }
}
