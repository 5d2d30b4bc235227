// Stand-in for UnityEngine.Events' UnityAction delegates.
namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);
}
