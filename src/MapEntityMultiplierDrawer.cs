/*
 * Field drawer for a single MapEntityMultiplier that stores the container and, on Create, hands
 * all widget work to a MapEntityMultiplierDrawerInstance; SetContainer must run before Create.
 */
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(MapEntityMultiplier))]
    [Preserve]
    public class MapEntityMultiplierDrawer : IFieldDrawer
    {
        private ILocalizationHandler _localizationHandler;

        private IFieldContainer _container;

        private MapEntityMultiplierDrawerInstance _drawer;

        public MapEntityMultiplierDrawer(ILocalizationHandler localizationHandler)
        {
            _localizationHandler = localizationHandler;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new MapEntityMultiplierDrawerInstance(menuFactory, _container, _localizationHandler);
        }

        public void Refresh(bool shouldShow)
        {
            // The null-conditional call makes Refresh and Destroy do nothing before Create or
            // after an earlier Destroy.
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _drawer?.Destroy();
            // Cleared so that a second Destroy does nothing.
            _drawer = null;
        }
    }
}
