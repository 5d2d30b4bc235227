/*
 * Builds the level-editor controls for a BuildSiteReference value: a dropdown of buildings that
 * fit the site, plus an "Upgraded" toggle. Create reads the current value from the container given
 * to SetContainer, so SetContainer must be called first. It then builds either a list of
 * conversion building types (agnostic sites) or a list of the site faction's buildings from the
 * map entity manifest. In both lists, index 0 is an empty entry and _enumNames maps every later
 * index back to an enum name, which the change handlers parse and write back through the
 * container. The container's active state drives interactability, Refresh drives visibility, and
 * Destroy detaches callbacks and destroys both widgets.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using Fennelia.Utilities.Collections;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(BuildSiteReference))]
    [Preserve]
    public class BuildSiteReferenceDrawer : IFieldDrawer
    {
        private IMapEntityManifest _mapEntityManifest;
        private ILocalizationHandler _localizationHandler;
        private IEnumLocalizer _enumLocalizer;

        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;
        private IUIToggle _level;
        /// <summary>
        /// Dropdown index to enum-name table, rebuilt by whichever Draw method ran last. Entry 0 is
        /// the "NONE" placeholder that pairs with the empty option, so dropdown index i and
        /// _enumNames[i] always name the same item.
        /// </summary>
        private List<string> _enumNames;

        public BuildSiteReferenceDrawer(IMapEntityManifest mapEntityManifest, ILocalizationHandler localizationHandler, IEnumLocalizer enumLocalizer)
        {
            _mapEntityManifest = mapEntityManifest;
            _localizationHandler = localizationHandler;
            _enumLocalizer = enumLocalizer;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            // The direct cast requires the container to hold a BuildSiteReference. Both branches
            // assign _dropdown, which the lines below dereference.
            var val = (BuildSiteReference)_container.GetValue();
            if (val.IsAgnostic)
            {
                DrawAsAgnostic(val, menuFactory, _container);
            }
            else
            {
                DrawAsFaction(val, menuFactory, _container);
            }

            // The toggle is created after the dropdown under the same parent and edits only
            // Upgraded, whichever list was drawn.
            _level = menuFactory.CreateToggle(_container.Parent, _localizationHandler.GetText("LevelEditor/BuildSiteReference/Upgraded"),
                _localizationHandler.GetText("LevelEditor/BuildSiteReference/Upgraded/Tooltip"), val.Upgraded, HandleLevelToggleValueChanged);
            // This copies the current active state once; later changes arrive through
            // HandleContainerActiveChanged.
            _dropdown.Interactable = _container.IsActive;
            _level.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void DrawAsAgnostic(BuildSiteReference siteReference, IMenuFactoryCollection menuFactory, IFieldContainer container)
        {
            // Keeps only ConvertTownBuildingType values that carry a BuildSiteSizeAttribute no
            // larger than the site's size, sorted by enum name. Values without the attribute are
            // never offered.
            var sortedBlueprints =
                ((ConvertTownBuildingType[])System.Enum.GetValues(typeof(ConvertTownBuildingType))).
                Where(x => 
                    {
                        var sizeAttribute = x.GetAttributeOfType<BuildSiteSizeAttribute>();
                        if (sizeAttribute == null)
                            return false;
                        
                        return sizeAttribute.size <= siteReference.Size;
                    }).
                    ToList().OrderBy(x => x.ToString()).ToList();
            
            // _enumNames and translatedEnumNames are filled in the same order, so each has one
            // more entry than sortedBlueprints and their indexes line up.
            _enumNames = new List<string> { "NONE" };
            _enumNames.AddRange(sortedBlueprints.Select(bp => bp.ToString()));
            var translatedEnumNames = new List<CachedEnumTranslation> { new CachedEnumTranslation { name = _localizationHandler.GetText("LevelEditor/Empty"), tooltip = _localizationHandler.TryGetText("LevelEditor/Empty/Tooltip", string.Empty) } };
            translatedEnumNames.AddRange(sortedBlueprints.Select(bp => _enumLocalizer.GetTranslation(typeof(ConvertTownBuildingType), bp.ToString())));
            
            // A stored building that is missing from the filtered names (for example, one larger
            // than the site) gives -1 and falls back to 0. The dropdown then shows the empty
            // entry, while the stored value stays unchanged until the user picks.
            var currentIntValue = siteReference.IsEmpty ? 0 : _enumNames.IndexOf(siteReference.ConversionBuilding.ToString());
            if (currentIntValue == -1)
            {
                currentIntValue = 0;
            }

            // The dropdown label is the localized site size, not the container's name.
            var bsSizeLocalized = _localizationHandler.GetText($"MapEntities/BuildSite/{siteReference.Size.ToString()}");
            
            var options = translatedEnumNames.Select(x => new UITextMeshDropdown.Option(
                x.name, x.tooltip, null, x.tooltipDetails)).ToList();
            // This branch uses an inline callback that writes the captured siteReference and sets
            // ConversionBuilding rather than Building. Choosing index 0 only sets IsEmpty and
            // leaves the previous ConversionBuilding in place.
            _dropdown = menuFactory.CreateTextMeshDropdown(container.Parent,
                bsSizeLocalized,
                container.LocalizedTooltip, options, currentIntValue, x =>
                {
                    if (x == 0)
                    {
                        siteReference.IsEmpty = true;
                    }
                    else
                    {
                        siteReference.IsEmpty = false;
                        siteReference.ConversionBuilding = (ConvertTownBuildingType)System.Enum.Parse(typeof(ConvertTownBuildingType), _enumNames[x]);
                    }

                    container.SetValue(siteReference, true);
                });
        }
        
        private void DrawAsFaction(BuildSiteReference siteReference, IMenuFactoryCollection menuFactory, IFieldContainer container)
        {
            // Turns each Building-category blueprint that has an IsBuildingComponent into an
            // entry, reading size and faction from its static data. It keeps entries that match
            // the site's faction and are no larger than its size, then sorts them by localized
            // name, so the order follows the displayed text, unlike the agnostic list.
            var sortedBlueprints = 
                _mapEntityManifest.GetAllBlueprints(MapEntityCategory.Building)
                .Where(x => x.HasComponentBlueprint<IsBuildingComponent>())
                .Select(x => 
                {
                    var staticData = (IsBuildingComponentStaticData)x.GetComponentBlueprint<IsBuildingComponent>().CreateStaticData();
                    var nameKey = x.NameKey;
                    return new BuildingEntry
                    {
                        MapEntity = (AdventureMapEntities)x.Id,
                        LocalizedName = _localizationHandler.GetText(nameKey),
                        Size = staticData.Size,
                        Faction = staticData.Faction
                    };
                }).Where(x => x.Faction == siteReference.Faction && x.Size <= siteReference.Size).ToList()
                    .OrderBy(x => x.LocalizedName).ToList();
            _enumNames = new() { "NONE" };
            _enumNames.AddRange(sortedBlueprints.Select(bp => bp.MapEntity.ToString()));
            var translatedEnumNames = new List<CachedEnumTranslation> { new CachedEnumTranslation { name = _localizationHandler.GetText("LevelEditor/Empty"), tooltip = _localizationHandler.TryGetText("LevelEditor/Empty/Tooltip", string.Empty) } };
            translatedEnumNames.AddRange(sortedBlueprints.Select(bp => _enumLocalizer.GetTranslation(typeof(AdventureMapEntities), bp.MapEntity.ToString())));
            
            // Same -1 to 0 fallback as the agnostic branch, matched here on Building.
            var currentIntValue = siteReference.IsEmpty ? 0 : _enumNames.IndexOf(siteReference.Building.ToString());
            if (currentIntValue == -1)
            {
                currentIntValue = 0;
            }

            var bsSizeLocalized = _localizationHandler.GetText($"MapEntities/BuildSite/{siteReference.Size.ToString()}");
            
            var options = translatedEnumNames.Select(x => new UITextMeshDropdown.Option(
                x.name, x.tooltip, null, x.tooltipDetails)).ToList();
            _dropdown = menuFactory.CreateTextMeshDropdown(_container.Parent,
                bsSizeLocalized,
                _container.LocalizedTooltip, options, currentIntValue, HandleDropdownValueChanged);
        }
        
        /// <summary>
        /// Rereads the value from the container, so a change made since creation (such as the
        /// Upgraded toggle) is kept. Index 0 marks the site empty and leaves Building untouched;
        /// any other index parses the name at that position in the list from the last DrawAsFaction
        /// call.
        /// </summary>
        private void HandleDropdownValueChanged(int newIndex)
        {
            var siteReference = (BuildSiteReference) _container.GetValue();
            if (newIndex == 0)
            {
                siteReference.IsEmpty = true;
            }
            else
            {
                siteReference.IsEmpty = false;
                siteReference.Building = (AdventureMapEntities)System.Enum.Parse(typeof(AdventureMapEntities), _enumNames[newIndex]);
            }
            
            _container.SetValue(siteReference, true);
        }
        
        /// <summary>
        /// Rereads the current value and changes only Upgraded, so this works in both modes.
        /// </summary>
        private void HandleLevelToggleValueChanged(bool isToggled)
        {
            var siteReference = (BuildSiteReference) _container.GetValue();
            siteReference.Upgraded = isToggled;
            _container.SetValue(siteReference, true);
        }

        /// <summary>
        /// The null checks make this a no-op before Create or after Destroy.
        /// </summary>
        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_dropdown != null)
            {
                _dropdown.Interactable = isActive;
            }

            if (_level != null)
            {
                _level.Interactable = isActive;
            }
        }

        /// <summary>
        /// Shows or hides existing widgets without rebuilding them; skips any widget that does not
        /// exist.
        /// </summary>
        public void Refresh(bool shouldShow)
        {
            if (_dropdown != null)
            {
                _dropdown.Active = shouldShow;
            }

            if (_level != null)
            {
                _level.Active = shouldShow;
            }
        }

        /// <summary>
        /// Requires Create to have run, since _dropdown and _level are used without null checks.
        /// Callbacks are cleared before each widget is destroyed, and nulling the fields turns the
        /// remaining handlers into no-ops.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;

            _level.OnToggleValueChanged = null;
            _level.Destroy();
            _level = null;
        }

        /// <summary>
        /// Per-blueprint snapshot used only inside DrawAsFaction for filtering and sorting.
        /// </summary>
        private struct BuildingEntry
        {
            public AdventureMapEntities MapEntity;
            public string LocalizedName;
            public BuildSiteSize Size;
            public FactionTypes Faction;
        }
    }
}
