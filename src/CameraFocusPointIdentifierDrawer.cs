/*
 * Builds a level-editor dropdown for a CameraFocusPointIdentifier field and writes the chosen
 * string back into the field's container. The options are None, then Wielder, then the name of
 * each map entity whose blueprint has a CameraFocusPointComponent and whose name is not empty.
 * SetContainer must run before Create, because Create reads the current value from the container
 * to pick the initial selection. Create fills _values in the same order as the options, so a
 * dropdown index maps straight to a reference string. Destroy unsubscribes from the container and
 * tears down the dropdown, so it expects Create to have run first.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(CameraFocusPointIdentifier))]
    [Preserve]
    public class CameraFocusPointIdentifierDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;
        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        /// <summary>
        /// Kept parallel to the dropdown options: option i stores _values[i] as its reference, and
        /// HandleDropdownChanged relies on the two lists staying aligned.
        /// </summary>
        private List<string> _values;

        [Preserve]
        public CameraFocusPointIdentifierDrawer(ILevelEditorFacade levelEditorFacade, ILocalizationHandler localizationHandler, IObjectSerializer objectSerializer) {
            _levelEditorFacade = levelEditorFacade;
            _localizationHandler = localizationHandler;
            _objectSerializer = objectSerializer;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory) {
            CameraFocusPointIdentifier reference = (CameraFocusPointIdentifier)_container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
            _values = new List<string>();
            options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText("LevelEditor/None"), _localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            _values.Add(CameraFocusPointIdentifier.None.reference);

            // Index 0 is the None entry, so a reference that matches no option is shown as None.
            int defaultDropdownValue = 0;

            options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText("LevelEditor/CameraFocusPointIdentifierDrawer/Wielder"), _localizationHandler.TryGetText("LevelEditor/CameraFocusPointIdentifierDrawer/Wielder/Tooltip", string.Empty)));
            _values.Add(CameraFocusPointIdentifier.Wielder.reference);
        
            if (reference.reference == CameraFocusPointIdentifier.Wielder.reference)
                defaultDropdownValue = 1;

            // Starts at 2 because None and Wielder take indices 0 and 1. The first named entity
            // gets index 2, the next gets 3, and so on.
            int dropdownIndex = 2;
            foreach (var entity in _levelEditorFacade.MapEntities.All) {
                var cameraFocusPointBlueprint = entity.Blueprint.GetComponentBlueprint<CameraFocusPointComponent>();
                if (cameraFocusPointBlueprint == null) 
                    continue;
            
                // The overridable data is built only to get its runtime type. That type's
                // assembly-qualified name is the key under which the entity stores per-field
                // overrides.
                var cameraFocusPointComponent = cameraFocusPointBlueprint.CreateOverridableData();
                var fieldTypeFullName =  cameraFocusPointComponent.GetType().AssemblyQualifiedName;
                string cameraFocusPointDefaultValue = "Unknown";
            
                // If Name is not overridden on this entity, the blueprint default is used.
                // Otherwise the stored override is deserialized and converted to a string.
                if (!entity.GetFieldOverridden(fieldTypeFullName,"Name")) {
                    cameraFocusPointDefaultValue = (cameraFocusPointComponent as CameraFocusPointComponentOverridableData)?.Name;    
                }
                else {
                    cameraFocusPointDefaultValue = entity.GetFieldValue(fieldTypeFullName, "Name", _objectSerializer).ToString();
                }

                // Entities with no name get no option, and dropdownIndex is not advanced, so
                // options, _values and indices stay aligned.
                if (string.IsNullOrEmpty(cameraFocusPointDefaultValue))
                    continue;

                options.Add(new UITextMeshDropdown.Option(cameraFocusPointDefaultValue, "", null, null));
                _values.Add(cameraFocusPointDefaultValue);
                
                // If two entities share a name, both appear, but the later one wins as the initial
                // selection.
                if (reference.reference == cameraFocusPointDefaultValue)
                    defaultDropdownValue = dropdownIndex;
                dropdownIndex++;
            }

        
            _dropdown = menuFactory.CreateTextMeshDropdown(_container.Parent, _container.LocalizedName,
                _localizationHandler.GetText("LevelEditor/CameraFocusPointIdentifierDrawer/Tooltip"), options.ToList(),
                defaultDropdownValue, HandleDropdownChanged);
            // The dropdown starts with the container's current active state. Later changes arrive
            // through HandleContainerActiveChanged.
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        /// <summary>
        /// Reads the container's current value instead of the one captured in Create, replaces only
        /// its reference string, and stores it back with SetValue.
        /// </summary>
        private void HandleDropdownChanged(int newIndex) {
            var reference = (CameraFocusPointIdentifier) _container.GetValue();
            reference.reference = _values[newIndex];
            _container.SetValue(reference);
        }

        private void HandleContainerActiveChanged(bool isActive) {
            if (_dropdown != null)
                _dropdown.Interactable = isActive;
        }

        /// <summary>
        /// Changes only visibility; interactability is handled separately through the container's
        /// active state.
        /// </summary>
        public void Refresh(bool shouldShow) {
            if (_dropdown != null)
                _dropdown.Active = shouldShow;
        }

        /// <summary>
        /// The handler is removed first so the container stops calling into this drawer. The value
        /// callback is cleared before the dropdown itself is destroyed.
        /// </summary>
        public void Destroy() {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
