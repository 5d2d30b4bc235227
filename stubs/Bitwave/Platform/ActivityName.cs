// Replacement for the maker's platform layer activity names.
namespace Bitwave.Platform
{
    public enum ActivityName
    {
        LevelEditor,
    }
}
