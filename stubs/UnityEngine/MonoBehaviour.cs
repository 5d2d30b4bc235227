// Stand-in for UnityEngine's MonoBehaviour: a script component whose messages the engine stand-in calls by reflection, with coroutines.
namespace UnityEngine
{
    using System.Collections;

    public class MonoBehaviour : Behaviour
    {
        internal bool Awoken;
        internal bool EnabledCalled;
        internal bool Started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            return CoroutineRunner.Start(this, routine);
        }

        public void StopCoroutine(Coroutine routine)
        {
            CoroutineRunner.Stop(this, routine, null);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            CoroutineRunner.Stop(this, null, routine);
        }

        /// <summary>Calls the method named <paramref name="methodName"/> on this behaviour after <paramref name="time"/> seconds, in the frame loop's update phase.</summary>
        public void Invoke(string methodName, float time)
        {
            EngineHost.QueueInvoke(this, methodName, time);
        }

        public void StopAllCoroutines()
        {
            CoroutineRunner.StopAll(this);
        }
    }
}
