// Stand-in for the maker's platform layer rich presence: keeps the last activity and sends nothing.
namespace Bitwave.Platform
{
    public class ActivityManager : IActivityManager
    {
        public ActivityName CurrentActivity { get; private set; }
        public DynamicActivityData CurrentData { get; private set; }

        public void SetActivity(ActivityName activity, DynamicActivityData data)
        {
            CurrentActivity = activity;
            CurrentData = data;
        }
    }
}
