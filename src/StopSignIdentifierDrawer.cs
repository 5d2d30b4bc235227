/*
 * Keeps the container for a StopSignIdentifier field and manages a dropdown for it. The dropdown
 * is shown or hidden on Refresh, follows the container's active flag through a handler, and is
 * torn down on Destroy. The level editor facade, localization handler and serializer are taken at
 * construction.
 */
namespace SongsOfConquest.LevelEditor
{
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Entities.Adventure;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.Common.Map;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(StopSignIdentifier))]
    [Preserve]
    public class StopSignIdentifierDrawer : IFieldDrawer
    {
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IObjectSerializer _objectSerializer;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public StopSignIdentifierDrawer(
            ILevelEditorFacade levelEditorFacade,
            ILocalizationHandler localizationHandler,
            IObjectSerializer objectSerializer)
        {
            _levelEditorFacade = levelEditorFacade;
            _localizationHandler = localizationHandler;
            _objectSerializer = objectSerializer;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            // The null checks make this handler and Refresh do nothing while no dropdown exists.
            if (_dropdown != null)
            {
                _dropdown.Interactable = isActive;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_dropdown != null)
            {
                _dropdown.Active = shouldShow;
            }
        }

        public void Destroy()
        {
            // Unsubscribing before destruction keeps a later active change from reaching the
            // released dropdown.
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // The callback is cleared first so teardown cannot push a value to the container.
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
