/*
 * Edits a ClaimableReference field with a dropdown of claimable identifiers taken from the map's
 * entities. The registered drawer only keeps its dependencies and the container, and it builds a
 * ClaimableReferenceDrawerInstance in Create that holds all the UI. The instance lists None,
 * stored as "NoClaim", and then each distinct identifier read from entities that have a
 * ClaimableComponent or an AgnosticTownComponent. It writes the chosen identifier back into the
 * reference. The dropdown sits inside a vertical layout group, and that group is what Refresh
 * shows or hides.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor {
    [FieldDrawer(typeof(ClaimableReference))]
    [Preserve]
    public class ClaimableReferenceDrawer : IFieldDrawer {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;
        
        private IFieldContainer _container;
        
        /// <summary>
        /// Null until Create runs and again after Destroy, which is why Refresh and Destroy use
        /// null-conditional calls and do nothing in those states.
        /// </summary>
        private ClaimableReferenceDrawerInstance _drawer;

        public ClaimableReferenceDrawer(ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, IObjectSerializer objectSerializer) {
            _localizationHandler = localizationHandler;
            _levelEditorFacade = levelEditorFacade;
            _objectSerializer = objectSerializer;
        }

        public void SetContainer(IFieldContainer container) {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory) {
            _drawer = new ClaimableReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _levelEditorFacade, _objectSerializer);
        }
        
        public void Refresh(bool shouldShow) {
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy() {
            _drawer?.Destroy();
            _drawer = null;
        }
    }

    public class ClaimableReferenceDrawerInstance {
        private readonly IFieldContainer _container;

        private IUITextMeshDropdown _dropdown;
        private IUITransform _group;

        public ClaimableReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, IObjectSerializer objectSerializer) {
            _container = container;
            // The reference read here is captured by the local functions below, so later
            // selections change this same value and resend it to the container.
            ClaimableReference reference = (ClaimableReference) _container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
            List<string> values = new List<string>();
            options.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"), localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // The None option stores the string "NoClaim", not an empty value.
            values.Add("NoClaim");

            int defaultDropdownValue = 0;
            // Starts at 1 because None holds index 0. It only advances when an option is actually
            // added.
            int dropdownIndex = 1;
            foreach (var entity in levelEditorFacade.MapEntities.All) {
                // An entity with both component types can add two options, one for each component,
                // unless both give the same identifier string.
                AddEntityOption<ClaimableComponent, ClaimableComponentOverridableData>(entity, nameof(ClaimableComponentOverridableData.Identifier));

                AddEntityOption<AgnosticTownComponent, AgnosticTownComponentOverridableData>(entity, nameof(AgnosticTownComponentOverridableData.Identifier));
            }

            // The group wraps the dropdown so that Refresh can hide it and Destroy can remove it
            // along with the dropdown.
            _group = menuFactory.CreateVerticalLayout(container.Parent, 8);
        
            _dropdown = menuFactory.CreateTextMeshDropdown(_group, container.LocalizedName, container.LocalizedTooltip, options.ToList(), defaultDropdownValue, HandleDropdownChanged);
            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
            
            // This return ends the constructor body before the local function declarations that
            // follow.
            return;
        
            void AddEntityOption<TComponent, TOverridableData>(ILevelEditorMapEntity entity, string fieldName) 
                where TComponent : class, IMapEntityComponentBlueprint where TOverridableData : IMapEntityComponentOverridableData {
                // Entities whose blueprint lacks the component add nothing.
                if (!entity.Blueprint.TryGetComponentBlueprint<TComponent>(out var component))
                    return;

                // The overridable data is created only for its runtime type name, which keys the
                // entity's stored field values.
                var componentOverridableData = (TOverridableData)component.CreateOverridableData();
                var fieldTypeFullName = componentOverridableData.GetType().AssemblyQualifiedName;

                // Unlike the camera focus drawer, this always goes through GetFieldValue. A null
                // result means the entity has no value and is skipped.
                var value = entity.GetFieldValue(fieldTypeFullName, fieldName, objectSerializer);
                if (value == null)
                    return;

                string valueString = value.ToString();
                // Identifiers already listed, including one equal to "NoClaim", are skipped, so
                // each string appears once and indices stay aligned with values.
                if (values.Contains(valueString))
                    return;

                options.Add(new UITextMeshDropdown.Option(valueString, "", null, null));
                values.Add(valueString);
                
                // The first entity with a matching identifier sets the initial selection, because
                // later duplicates are never added.
                if (reference.identifier == valueString)
                    defaultDropdownValue = dropdownIndex;
                dropdownIndex++;
            }

            // Maps the picked index to its stored identifier, so index 0 writes "NoClaim".
            void HandleDropdownChanged(int x) {
                reference.identifier = values[x];
                container.SetValue(reference);
            }
        }
        
        private void HandleContainerActiveChanged(bool isActive) {
            if(_dropdown != null)
                _dropdown.Interactable = isActive;
        }
        
        /// <summary>
        /// Toggles the whole layout group rather than just the dropdown.
        /// </summary>
        public void Refresh(bool shouldShow) {
            if(_group != null)
                _group.Active = shouldShow;
        }

        /// <summary>
        /// Unsubscribes first, then destroys the dropdown, then its enclosing group.
        /// </summary>
        public void Destroy() {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
            
            _group.Destroy();
            _group = null;
        }
    }
}
