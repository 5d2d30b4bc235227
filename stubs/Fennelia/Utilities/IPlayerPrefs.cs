// Replacement for the maker's framework preferences interface.
namespace Fennelia.Utilities
{
    public interface IPlayerPrefs
    {
        int GetInt(string key, int defaultValue = 0);
        void SetInt(string key, int value);
        void Save();
    }
}
