// Replacement for the maker's platform layer activity details.
namespace Bitwave.Platform
{
    public class DynamicActivityData
    {
        public ActivityString OverrideDetails;
    }
}
