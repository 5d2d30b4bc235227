/*
 * Registers the save/load dialog with Zenject. The entry pool and the settings instance are both
 * bound only for injection into SaveLoadToolUI. SaveLoadToolUI is bound as a non-lazy single
 * instance with its interfaces, so its Initialize and Dispose run automatically.
 */
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public static class SaveLoadToolUIInstaller
    {
        public static void Install(DiContainer container, SaveLoadToolUI.Settings _settings)
        {
            // Four rows are created up front from the entry prefab, under the entry parent
            // transform.
            container.BindMemoryPool<SaveLoadToolEntryUI, SaveLoadToolEntryUI.Pool>()
                     .WithInitialSize(4)
                     .FromComponentInNewPrefab(_settings.EntryPrefab.gameObject)
                     .UnderTransform(_settings.EntryParent.transform)
                     .WhenInjectedInto<SaveLoadToolUI>();

            container.BindInstance(_settings).AsSingle().WhenInjectedInto<SaveLoadToolUI>();
            container.BindInterfacesAndSelfTo<SaveLoadToolUI>().AsSingle().NonLazy();
        }
    }
}
