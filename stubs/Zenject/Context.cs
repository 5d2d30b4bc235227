// Replacement for Zenject's Context: the common part of the project, scene and GameObject contexts (installers, install, kernel).
using System.Collections.Generic;
using UnityEngine;
using Zenject.Internal;

namespace Zenject
{
    public abstract class Context : MonoBehaviour
    {
        /// <summary>The MonoInstallers this context runs, in order, after its ScriptableObjectInstallers (serialized, so a clone keeps them).</summary>
        public List<MonoInstaller> Installers = new List<MonoInstaller>();

        /// <summary>The ScriptableObjectInstallers this context runs first, in order.</summary>
        public List<ScriptableObjectInstaller> ScriptableObjectInstallers = new List<ScriptableObjectInstaller>();

        public abstract DiContainer Container { get; }

        /// <summary>
        /// Runs the installers into <paramref name="container"/>, injects <paramref name="monoBehaviours"/>,
        /// makes the NonLazy instances and adds the kernel that initializes, ticks and disposes.
        /// </summary>
        internal void InstallAndResolve(DiContainer container, List<MonoBehaviour> monoBehaviours)
        {
            // Added first so that this kernel starts (initializes) before those of the
            // GameObjectContexts that the injection below installs.
            MonoKernel kernel = gameObject.AddComponent<MonoKernel>();

            foreach (ScriptableObjectInstaller installer in ScriptableObjectInstallers)
            {
                if (installer == null)
                {
                    throw new ZenjectException($"Found a null ScriptableObjectInstaller in context '{name}'.");
                }
                container.Inject(installer);
                installer.InstallBindings();
            }

            foreach (MonoInstaller installer in Installers)
            {
                if (installer == null)
                {
                    throw new ZenjectException($"Found a null MonoInstaller in context '{name}'.");
                }
                container.Inject(installer);
                installer.InstallBindings();
            }

            foreach (MonoBehaviour monoBehaviour in monoBehaviours)
            {
                container.QueueForInject(monoBehaviour);
            }
            container.ResolveRoots();

            kernel.Setup(container);
        }

        internal static List<MonoBehaviour> GetInjectableMonoBehaviours(IEnumerable<GameObject> roots, bool isContextRoot)
        {
            var result = new List<MonoBehaviour>();
            foreach (GameObject root in roots)
            {
                ZenUtilInternal.GetInjectableMonoBehavioursUnderGameObject(root, result, isContextRoot);
            }
            return result;
        }
    }
}
