// Stand-in for the maker's platform layer rich presence: sends nothing.
namespace Bitwave.Platform
{
    public class ActivityManager : IActivityManager
    {
        public void SetActivity(ActivityName activity, DynamicActivityData data)
        {
        }
    }
}
