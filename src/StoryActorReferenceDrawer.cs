/*
 * Edits a StoryActorTriggerData with a dropdown of story actor names found on map entities and
 * toggles for visibility and effect suppression. Create scans every entity with a story actor
 * component. It takes the name stored on the entity, or else the component's default name, and
 * adds each distinct non-empty name once after a leading none entry. All three controls write into
 * the same reference object and push it back through the container, so their edits add up. The
 * controls share one vertical layout, and Refresh also hides the visibility toggle while no actor
 * is chosen.
 */
namespace SongsOfConquest.LevelEditor
{
    using System.Collections.Generic;
    using System.Linq;
    using SongsOfConquest.Client.Menu.Utils;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Entities.Adventure;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.Common.Map;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(StoryActorTriggerData))]
    [Preserve]
    public class StoryActorReferenceDrawer : IFieldDrawer
    {
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IObjectSerializer _objectSerializer;
        private IFieldContainer _container;
        private IUITransform _layoutParent;
        private IUITextMeshDropdown _dropdown;
        private IUIToggle _activeToggle;
        private IUIToggle _suppressEffectToggle;

        public StoryActorReferenceDrawer(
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

        public void Create(IMenuFactoryCollection menuFactory)
        {
            StoryActorTriggerData reference = (StoryActorTriggerData)_container.GetValue();
            List<UITextMeshDropdown.Option> dropdownOptions = new ();
            // values matches dropdownOptions index for index, and the selection callback indexes
            // it directly.
            List<string> values = new ();

            dropdownOptions.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText("LevelEditor/None"), _localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // "NoActor" is stored for the none entry and is the value Refresh checks to hide the
            // visibility toggle.
            values.Add("NoActor");
            int position = 0;
            int current = 1;

            foreach (ILevelEditorMapEntity entity in _levelEditorFacade.MapEntities.All)
            {
                var storyActorComponent = entity.Blueprint.GetComponentBlueprint<StoryActorComponent>();

                if (storyActorComponent != null)
                {
                    var overridableData = (StoryActorComponentOverridableData)storyActorComponent.CreateOverridableData();

                    string assemblyName = overridableData.GetType().AssemblyQualifiedName;

                    object value = entity.GetFieldValue(assemblyName, "Name", _objectSerializer);
                    // The component's default name applies when the entity stores none. With no
                    // stored Name and a default of "Guard", the option added is "Guard".
                    string fieldValue = overridableData.Name;

                    if (value != null)
                    {
                        fieldValue = value.ToString();
                    }

                    // Two entities sharing a name give a single option, empty names are dropped,
                    // and a name equal to "NoActor" is skipped because values already holds it.
                    if (!string.IsNullOrEmpty(fieldValue) && !values.Contains(fieldValue))
                    {
                        dropdownOptions.Add(new UITextMeshDropdown.Option(fieldValue, string.Empty));
                        values.Add(fieldValue);

                        // position stays 0, the none entry, when the stored identifier matches no
                        // option.
                        if (reference.Identifier == fieldValue)
                        {
                            position = current;
                        }

                        ++current;
                    }
                }
            }

            _layoutParent = menuFactory.CreateVerticalLayout(_container.Parent);
            _dropdown = menuFactory.CreateTextMeshDropdown(
                _layoutParent,
                _container.LocalizedName,
                _container.LocalizedTooltip,
                dropdownOptions.ToList(),
                position,
                (x) =>
            {
                reference.Identifier = values[x];
                _container.SetValue(reference);
            });
            _dropdown.Interactable = _container.IsActive;

            _activeToggle = menuFactory.CreateToggle(
                _layoutParent,
                _localizationHandler.GetText("LevelEditor/StoryActor/Visible"),
                string.Empty,
                reference.IsVisible,
                (b) =>
                {
                    reference.IsVisible = b;
                    _container.SetValue(reference);
                });
            _activeToggle.Interactable = _container.IsActive;

            _suppressEffectToggle = menuFactory.CreateToggle(
                _layoutParent,
                _localizationHandler.GetText("LevelEditor/Common/SuppressEffect"),
                string.Empty,
                reference.SuppressEffect,
                (b) =>
                {
                    reference.SuppressEffect = b;
                    _container.SetValue(reference);
                });
            _suppressEffectToggle.Interactable = _container.IsActive;

            // Applies the starting visibility, which hides the visibility toggle right away when
            // the identifier is "NoActor".
            Refresh(true);

            _container.OnActiveChanged += HandleContainerActiveChanged;
        }
    
        private void HandleContainerActiveChanged(bool isActive)
        {
            _dropdown.Interactable = isActive;
            _activeToggle.Interactable = isActive;
            _suppressEffectToggle.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            _layoutParent.Active = shouldShow;

            // The value is read fresh on each call. Choosing an actor in the dropdown does not
            // call Refresh, so the toggle's visibility updates only on the next Refresh.
            StoryActorTriggerData reference = (StoryActorTriggerData)_container.GetValue();
            _dropdown.Active = shouldShow;
            // With shouldShow true and identifier "NoActor", the toggle is hidden. The
            // suppress-effect toggle is not set here.
            _activeToggle.Active = shouldShow && reference.Identifier != "NoActor";
        }

        public void Destroy()
        {
            // Unsubscribing first keeps the handler from running on controls that are being
            // destroyed.
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            // The callback is cleared before destruction so teardown cannot write an identifier
            // back.
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
            _layoutParent.Destroy();
            _layoutParent = null;
        }
    }
}
