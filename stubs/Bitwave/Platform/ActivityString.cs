// Replacement for the maker's platform layer activity text: a localization key (not kept, as nothing is sent).
namespace Bitwave.Platform
{
    public readonly struct ActivityString
    {
        public ActivityString(ActivityStringType type, string value)
        {
        }
    }
}
