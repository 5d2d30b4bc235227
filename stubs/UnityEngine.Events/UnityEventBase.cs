// Stand-in for UnityEngine.Events' UnityEventBase: the runtime listener list (not serialized, so a clone starts empty).
namespace UnityEngine.Events
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public abstract class UnityEventBase
    {
        [NonSerialized]
        private List<Delegate> _listeners = new List<Delegate>();

        internal List<Delegate> Listeners
        {
            get { return _listeners ??= new List<Delegate>(); }
        }

        internal void AddDelegate(Delegate listener)
        {
            Listeners.Add(listener);
        }

        internal void RemoveDelegate(Delegate listener)
        {
            Listeners.Remove(listener);
        }
    }
}
