// Replacement for the maker's platform layer rich presence interface.
namespace Bitwave.Platform
{
    public interface IActivityManager
    {
        void SetActivity(ActivityName activity, DynamicActivityData data);
    }
}
