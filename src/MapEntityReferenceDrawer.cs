/*
 * Field drawer for a single MapEntityReference that keeps the container and delegates widget
 * building to MapEntityReferenceDrawerInstance on Create. The localization handler and level
 * editor facade are passed through to that instance, and SetContainer must run before Create.
 */
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Client.Menu.Utils;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(MapEntityReference))]
    [Preserve]
    public class MapEntityReferenceDrawer : IFieldDrawer
    {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;

        private IFieldContainer _container;

        private MapEntityReferenceDrawerInstance _drawer;

        public MapEntityReferenceDrawer(ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, IObjectSerializer objectSerializer)
        {
            _localizationHandler = localizationHandler;
            _levelEditorFacade = levelEditorFacade;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new MapEntityReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _levelEditorFacade);
        }

        public void Refresh(bool shouldShow)
        {
            // Refresh and Destroy use null checks, so they do nothing until Create has built the
            // instance, and Destroy clears it so a repeat call has no effect.
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _drawer?.Destroy();
            _drawer = null;
        }
    }
}
