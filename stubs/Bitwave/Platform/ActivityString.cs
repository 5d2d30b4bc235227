// Replacement for the maker's platform layer activity text: plain or a localization key.
namespace Bitwave.Platform
{
    public readonly struct ActivityString
    {
        public ActivityStringType Type { get; }
        public string Value { get; }

        public ActivityString(ActivityStringType type, string value)
        {
            Type = type;
            Value = value;
        }
    }
}
