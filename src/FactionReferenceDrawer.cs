/*
 * Draws one dropdown for a FactionReference field, lists factions from the lookup, and writes the
 * chosen faction index back into the reference. SetContainer must run before Create. Create reads
 * the current value and builds the options along with a map from option index to faction index.
 * The dropdown then follows the container's active state until Destroy unsubscribes and removes
 * it.
 */
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Gamestate;
using SongsOfConquest.Common.Localization;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(FactionReference))]
    [Preserve]
    public class FactionReferenceDrawer : IFieldDrawer
    {
        /// <summary>
        /// These services are injected once and used only in Create, to build the tooltip text and
        /// the faction options.
        /// </summary>
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IFactionLookup _factionLookup;
        private readonly IClientSettings _clientSettings;
        
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public FactionReferenceDrawer(ILocalizationHandler localizationHandler, IFactionLookup factionLookup, IClientSettings clientSettings)
        {
            _localizationHandler = localizationHandler;
            _factionLookup = factionLookup;
            _clientSettings = clientSettings;
        }
        
        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }
        
        public void Create(IMenuFactoryCollection menuFactory)
        {
            // The lambda below captures and changes this one instance.
            FactionReference factionReference = (FactionReference)_container.GetValue();

            _dropdown = menuFactory.CreateTextMeshDropdown(_container.Parent, _container.LocalizedName, 
                _localizationHandler.GetText("LevelEditor/TroopReferenceDrawer/Faction/Tooltip"),
                FieldDrawerUtils.GetFactionDropdownOptions(_factionLookup, _localizationHandler, 
                    factionReference.FactionIndex, out int[] factionMap, out int factionindex, _container, _clientSettings), factionindex, 
                x =>
                {
                    // Option x stores factionMap[x], so the field holds a faction index rather
                    // than the option's position in the list.
                    factionReference.FactionIndex = factionMap[x];
                    _container.SetValue(factionReference);
                });
            // The starting interactivity comes from the container; later changes arrive through
            // HandleContainerActiveChanged.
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
            // Destroy expects Create to have run, because it uses _dropdown without a null check;
            // afterwards Refresh and the handler do nothing.
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
