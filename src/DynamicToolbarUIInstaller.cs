/*
 * Registers the toolbar drawer and the toolbar UI as non-lazy singletons in the given container.
 * Each type gets its own settings instance, bound so that it is injected only into that type,
 * which keeps the two Settings types from reaching anything else.
 */
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public static class DynamicToolbarUIInstaller
	{
		public static void Install(DiContainer container, DynamicToolbarUI.Settings uiSettings, DynamicToolbarUIDrawer.Settings drawerSettings)
		{
			container.BindInstance(drawerSettings).AsSingle().WhenInjectedInto<DynamicToolbarUIDrawer>();
            container.BindInterfacesAndSelfTo<DynamicToolbarUIDrawer>().AsSingle().NonLazy();
            
            container.BindInstance(uiSettings).AsSingle().WhenInjectedInto<DynamicToolbarUI>();
            container.BindInterfacesAndSelfTo<DynamicToolbarUI>().AsSingle().NonLazy();
		}
	}
}
