// Stand-in for UnityEngine's MonoBehaviour: a script component whose messages the engine stand-in calls by reflection.
namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool EnabledCalled;
        internal bool Started;

        /// <summary>Calls the method named <paramref name="methodName"/> on this behaviour after <paramref name="time"/> seconds, in the frame loop's update phase.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.QueueInvoke(this, methodName, time);
        }
    }
}
