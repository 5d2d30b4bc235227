/*
 * Binds the inspector-edited settings so that only ContentPickerWindow receives them, then binds
 * the window as one instance under its interfaces and its own type, created at install time.
 */
using Zenject;
using UnityEngine;
using SongsOfConquest.Client.MenuNS;

namespace SongsOfConquest.LevelEditor
{
    public class ContentPickerWindowInstaller : MonoInstaller<ContentPickerWindowInstaller>
    {
        [SerializeField] private ContentPickerWindow.Settings _settings = new ContentPickerWindow.Settings();

        public override void InstallBindings()
        {
            Container.BindInstance(_settings).AsSingle().WhenInjectedInto<ContentPickerWindow>();

            Container.BindInterfacesAndSelfTo<ContentPickerWindow>().AsSingle().NonLazy();
        }
    }
}
