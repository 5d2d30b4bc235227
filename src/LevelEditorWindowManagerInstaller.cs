/*
 * Registers the window manager in a Zenject container as a non-lazy singleton bound to its
 * interfaces, with its settings injected only into it.
 */
#region

using Zenject;

#endregion

namespace SongsOfConquest.LevelEditor
{
    public static class LevelEditorWindowManagerInstaller
    {
        public static void Install(DiContainer container, LevelEditorWindowManager.Settings settings)
        {
            container.BindInstance(settings).AsSingle().WhenInjectedInto<LevelEditorWindowManager>();
            container.BindInterfacesAndSelfTo<LevelEditorWindowManager>().AsSingle().NonLazy();
        }
    }
}
