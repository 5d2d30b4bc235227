// Replacement for the maker's framework preferences: reads and writes the engine's PlayerPrefs.
namespace Fennelia.Utilities
{
    public class UnityPlayerPrefs : IPlayerPrefs
    {
        public int GetInt(string key, int defaultValue = 0) => UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        public void SetInt(string key, int value) => UnityEngine.PlayerPrefs.SetInt(key, value);
        public void Save() => UnityEngine.PlayerPrefs.Save();
    }
}
