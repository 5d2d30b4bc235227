// Stand-in for UnityEngine's ScriptableObject: a data object outside the hierarchy; CreateInstance calls Awake and OnEnable.
namespace UnityEngine
{
    using System;

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            return (T)CreateInstance(typeof(T));
        }

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject instance = (ScriptableObject)Activator.CreateInstance(type, true);
            instance.name = string.Empty;
            instance.Wake();
            return instance;
        }

        internal void Wake()
        {
            EngineHost.InvokeMessage(this, "Awake");
            EngineHost.InvokeMessage(this, "OnEnable");
        }
    }
}
