/*
 * Edits a BuildingReference with a single dropdown listing every Building-category blueprint in
 * the map entity manifest, ordered by AdventureMapEntities name. SetContainer must run before
 * Create, which reads the current value. The chosen index maps through _enumNames back to an enum
 * value, which is written to the container. The container's active state drives interactability,
 * Refresh drives visibility, and Destroy detaches and destroys the dropdown.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(BuildingReference))]
    [Preserve]
    public class BuildingReferenceDrawer : IFieldDrawer
    {
        private IMapEntityManifest _mapEntityManifest;
        private ILocalizationHandler _localizationHandler;
        private SongsOfConquest.Common.Details.IMapEntityManifestRetriever _manifestRetriever;
        private IEnumLocalizer _enumLocalizer;

        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;
        private List<string> _enumNames;

        public BuildingReferenceDrawer(IMapEntityManifest mapEntityManifest, ILocalizationHandler localizationHandler, 
            SongsOfConquest.Common.Details.IMapEntityManifestRetriever manifestRetriever, IEnumLocalizer enumLocalizer)
        {
            _mapEntityManifest = mapEntityManifest;
            _localizationHandler = localizationHandler;
            _manifestRetriever = manifestRetriever;
            _enumLocalizer = enumLocalizer;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            var sortedBlueprints = 
                _mapEntityManifest.GetAllBlueprints(MapEntityCategory.Building);
            // Sorts in place by enum name; this one order feeds both _enumNames and the translated
            // options, so their indexes line up.
            sortedBlueprints.Sort((a, b) => ((AdventureMapEntities)a.Id).ToString().CompareTo(((AdventureMapEntities)b.Id).ToString()));
            _enumNames = sortedBlueprints.Select(bp => ((AdventureMapEntities)bp.Id).ToString()).ToList();
            var translatedEnumNames = sortedBlueprints.
                Select(bp => _enumLocalizer.GetTranslation(typeof(AdventureMapEntities), ((AdventureMapEntities)bp.Id).ToString())).ToList();
            
            var val = (BuildingReference)_container.GetValue();
            // There is no empty entry here: an unmatched building selects index 0, the first
            // building alphabetically, while the stored value stays unchanged until the user
            // picks.
            var currentIntValue = _enumNames.IndexOf(val.Building.ToString());
            if (currentIntValue == -1)
            {
                currentIntValue = 0;
            }

            var options = translatedEnumNames.Select((x) => new UITextMeshDropdown.Option(
                    x.name, x.tooltip, null, x.tooltipDetails)).ToList();
            _dropdown = menuFactory.CreateTextMeshDropdown(_container.Parent, _container.LocalizedName,
                _container.LocalizedTooltip, options, currentIntValue, HandleDropdownChanged);
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        /// <summary>
        /// Every index maps to a real building, so any selection sets Building. The value is reread
        /// from the container before editing so other changes are kept.
        /// </summary>
        private void HandleDropdownChanged(int newIndex)
        {
            var val = (BuildingReference)_container.GetValue();
            var enumName = _enumNames[newIndex];
            val.Building = (AdventureMapEntities)System.Enum.Parse(typeof(AdventureMapEntities), enumName);
            _container.SetValue(val, true);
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

        /// <summary>
        /// Requires Create to have run, since _dropdown is used without a null check. The callback
        /// is cleared before the dropdown is destroyed.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
