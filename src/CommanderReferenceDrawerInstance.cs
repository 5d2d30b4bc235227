/*
 * Builds one dropdown that edits a CommanderReference held in a field container, and keeps the
 * dropdown in step with the container's active state. The constructor does all the setup: it reads
 * the current value, gets the options and an index-to-reference map from FieldDrawerUtils, and
 * subscribes to OnActiveChanged. Destroy undoes that subscription and removes the dropdown.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Localization;

namespace SongsOfConquest.LevelEditor
{
    public class CommanderReferenceDrawerInstance
    {
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public CommanderReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, ILocalizationHandler localizationHandler,
            IWielderLookup wielderLookup)
        {
            _container = container;
            // The cast assumes the container holds a CommanderReference, and that value decides
            // which option starts selected.
            CommanderReference commanderReference = (CommanderReference)container.GetValue();

            _dropdown = menuFactory.CreateTextMeshDropdown(container.Parent, container.LocalizedName, localizationHandler.GetText("LevelEditor/CommanderReferenceDrawer/Commander/Tooltip"),
                FieldDrawerUtils.GetWielderDropdownOptions(wielderLookup, localizationHandler, commanderReference, out CommanderReference[] commanderMap, out int commanderIndex, container),
                commanderIndex, x =>
                {
                    // commanderMap turns an option index into the reference it stands for, so
                    // choosing option x stores commanderMap[x] as the whole new value.
                    container.SetValue(commanderMap[x]);
                });
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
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
            // Destroy expects the dropdown built in the constructor to still exist, because it
            // uses it without a null check; once _dropdown is nulled, Refresh does nothing.
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
