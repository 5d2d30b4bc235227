/*
 * Edits a SpawnPointBacteriaDef with a dropdown of allowed bacteria types and a nested drawer for
 * its duration. The allowed list is static and shared by every instance, and each entry pairs a
 * type with its cached translation, so a dropdown index maps straight into it. The duration is
 * edited through a child field container and drawer from the field factory. The child's
 * value-change event copies the new duration into the same def object and pushes it to the outer
 * container. Active-state changes go both to the dropdown and to the child container.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Bacterias;
    using SongsOfConquest.Common.Entities.Adventure;
    using SongsOfConquest.Common.Localization;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(SpawnPointBacteriaDef))]
    [Preserve]
    public partial class SpawnPointBacteriaDefDrawer : IFieldDrawer
    {
        /// <summary>
        /// Static, so all drawer instances read one list, and dropdown index x is list index x.
        /// </summary>
        private static List<CachedAllowedBacteria> _allowedBacteriaTypes;

        private ILocalizationHandler _localizationHandler;
        private readonly IEnumLocalizer _enumLocalizer;
        private readonly ILevelEditorFieldFactory _fieldFactory;
        private IFieldContainer _container;
        private IUITextMeshDropdown _bacteriaTypeDropdown;
        private FieldDrawerMapping _durationDrawerMapping;

        public SpawnPointBacteriaDefDrawer(
            ILocalizationHandler localizationHandler,
            IEnumLocalizer enumLocalizer,
            ILevelEditorFieldFactory fieldFactory)
        {
            _localizationHandler = localizationHandler;
            _enumLocalizer = enumLocalizer;
            _fieldFactory = fieldFactory;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
            // This runs on every SetContainer, before Create reads the shared static list.
            SetUpStaticData();
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            SpawnPointBacteriaDef containerValue = (SpawnPointBacteriaDef)_container.GetValue();
            var selectedBacteria = _allowedBacteriaTypes.FindIndex(x => x.Type == containerValue.BacteriaType);

            // A stored type that is not in the allowed list shows the first entry, but the stored
            // type keeps its value until the user makes a choice.
            if (selectedBacteria == -1)
            {
                selectedBacteria = 0;
            }

            _bacteriaTypeDropdown = menuFactory.CreateTextMeshDropdown(
                _container.Parent,
                _localizationHandler.GetText("DataTypes/RuntimeRewardBacteria/Type"),
                _localizationHandler.GetText("DataTypes/RuntimeRewardBacteria/Type/Tooltip"),
                _allowedBacteriaTypes
                    .Select(bacteria => new UITextMeshDropdown.Option(
                        bacteria.Translation.name,
                        bacteria.Translation.tooltip,
                        null,
                        bacteria.Translation.tooltipDetails))
                    .ToList(),
                selectedBacteria,
                x =>
                {
                    selectedBacteria = x;
                    containerValue.BacteriaType = _allowedBacteriaTypes[x].Type;
                    _container.SetValue(containerValue);
                });

            // The child container starts from the def's current duration and is typed as
            // BacteriaDuration.
            var durationFieldContainer = _fieldFactory.CreateContainer(
                _container.Parent,
                containerValue.Duration,
                typeof(BacteriaDuration),
                "Duration",
                "DataTypes/BacteriaDuration/Duration", null);

            // The factory gets the outer def value with the child container and returns a mapping
            // that pairs that container with its data drawer.
            _durationDrawerMapping = _fieldFactory.CreateDrawer(_container.GetValue(), durationFieldContainer);

            durationFieldContainer.OnValueChanged += () =>
            {
                // The value is read back with as, so a value of any other type stores a null
                // duration.
                containerValue.Duration = durationFieldContainer.GetValue() as BacteriaDuration;
                _container.SetValue(containerValue);
            };

            // The child drawer builds its controls here and is then shown at once.
            _durationDrawerMapping.DataDrawer.Create(menuFactory);
            _durationDrawerMapping.RefreshVisibility(true);

            _bacteriaTypeDropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }
    
        private void HandleContainerActiveChanged(bool isActive)
        {
            _bacteriaTypeDropdown.Interactable = isActive;
            // Forwarded through the child container's IsActive rather than set on the duration
            // controls directly.
            _durationDrawerMapping.FieldContainer.IsActive = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            // The null checks let Refresh run before Create without failing.
            if (_bacteriaTypeDropdown != null)
            {
                _bacteriaTypeDropdown.Active = shouldShow;
            }

            _durationDrawerMapping?.DataDrawer.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // Clearing the child's value-changed handlers stops teardown from writing the duration
            // back.
            _durationDrawerMapping.FieldContainer.OnValueChanged = null;
            _durationDrawerMapping.DataDrawer.Destroy();

            _bacteriaTypeDropdown.OnDropdownValueChanged = null;
            _bacteriaTypeDropdown.Destroy();
            _bacteriaTypeDropdown = null;
        }

        /// <summary>
        /// Pairs an allowed type with its translation, so the dropdown options and the selection
        /// lookup share one order.
        /// </summary>
        private struct CachedAllowedBacteria
        {
            public BacteriaTypes Type;
            public CachedEnumTranslation Translation;
        }
    }
}
