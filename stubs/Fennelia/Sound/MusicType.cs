// Replacement for the maker's framework music kinds.
namespace Fennelia.Sound
{
    public enum MusicType
    {
        Default,
        Calm,
        Adventurous,
        Tense,
        Dark,
    }
}
