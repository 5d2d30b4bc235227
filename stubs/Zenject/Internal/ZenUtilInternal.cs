// Replacement for Zenject's ZenUtilInternal: gathers the MonoBehaviours a context injects, leaving those under a GameObjectContext to it.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject.Internal
{
    internal static class ZenUtilInternal
    {
        /// <summary>
        /// Adds the MonoBehaviours of <paramref name="gameObject"/> and its children (inactive ones
        /// too), children first. Below a GameObject that holds a GameObjectContext only that context
        /// is added: it injects its own hierarchy when it is injected. When
        /// <paramref name="isContextRoot"/> is true the GameObject is the one that holds the calling
        /// GameObjectContext, so its other components are added and the context itself is not.
        /// </summary>
        public static void GetInjectableMonoBehavioursUnderGameObject(GameObject gameObject, List<MonoBehaviour> result, bool isContextRoot = false)
        {
            if (gameObject == null)
            {
                return;
            }

            MonoBehaviour[] monoBehaviours = gameObject.GetComponents<MonoBehaviour>();
            if (!isContextRoot)
            {
                foreach (MonoBehaviour monoBehaviour in monoBehaviours)
                {
                    if (monoBehaviour is GameObjectContext)
                    {
                        result.Add(monoBehaviour);
                        return;
                    }
                }
            }

            Transform transform = gameObject.transform;
            for (int i = 0; i < transform.childCount; i++)
            {
                GetInjectableMonoBehavioursUnderGameObject(transform.GetChild(i).gameObject, result);
            }

            foreach (MonoBehaviour monoBehaviour in monoBehaviours)
            {
                if (monoBehaviour != null && !(monoBehaviour is Context) && !(monoBehaviour is MonoKernel))
                {
                    result.Add(monoBehaviour);
                }
            }
        }
    }
}
