/*
 * Binds a window manager and a window registrar as eagerly created singletons, and on
 * initialization the registrar gathers every IWindow it can reach and passes each one to the
 * injected window register. Windows are gathered from the scene context, then from every context
 * beneath it, then from every MonoBehaviour in the scene, inactive ones included.
 */
using Analytics.Events;
using Fennelia.Utilities;
using SongsOfConquest.LevelEditor.Layout;
using SongsOfConquest.Server.Adventure.Map.Provider;
using System;
using System.Collections.Generic;
using System.Linq;
using Zenject;
using UnityEngine;
using Object = UnityEngine.Object;
using Fennelia.UI.Menu;

namespace SongsOfConquest.LevelEditor
{
	public class MapEditorWindowInstaller : MonoInstaller<MapEditorWindowInstaller>
	{
		public override void InstallBindings()
		{
			Container.BindInterfacesTo<WindowManager>().AsSingle().NonLazy();
			// Binding by interfaces exposes the registrar as IInitializable, which is what lets
			// the container call its Initialize.
			Container.BindInterfacesTo<MapEditorWindowRegister>().AsSingle().NonLazy();
		}

		private class MapEditorWindowRegister : IInitializable
		{
			private readonly IWindowRegister _windowRegister;

			public MapEditorWindowRegister(IWindowRegister windowRegister)
			{
				_windowRegister = windowRegister;
			}

			public void Initialize()
			{
				var windows = FindAll<IWindow>();
				foreach (var window in windows)
				{
					_windowRegister.Register(window);
				}
			}

            private static List<T> FindAll<T>()
            {
				var result = new List<T>();
                var contexts = new List<Context>();
                // FindObjectOfType returns the first active SceneContext it finds, so only that
                // context's hierarchy is searched.
                var ctx = FindObjectOfType<SceneContext>();
                contexts.Add(ctx);
                // GetComponentsInChildren also returns components on the object itself, so the
                // scene context can appear twice in this list; the Contains check below keeps its
                // windows from being added twice.
                contexts.AddRange(ctx.GetComponentsInChildren<Context>());
                foreach (var context in contexts)
                {
                    if (context.Container is not null)
                    {
                        var windows = context.Container.ResolveAll<T>();
                        foreach (var window in windows)
                        {
                            if (!result.Contains(window))
                            {
								result.Add(window);
                            }
                        }
                    }
                }

                // Passing true includes inactive objects, so hidden window components are
                // registered as well.
                result.AddRange(FindObjectsOfType<MonoBehaviour>(true).OfType<T>());
				return result;
            }
        }
    }
}
