// Stand-in for UnityEngine.Events' UnityEvent<T0>: keeps the listeners added at run time (nothing here invokes it).
namespace UnityEngine.Events
{
    using System;

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            AddDelegate(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            RemoveDelegate(call);
        }
    }
}
