/*
 * Builds a level editor dropdown that lets a LandscaperTriggerData field name one of the
 * landscapers placed on the map. Create collects the distinct Name values of every map entity
 * whose blueprint has a LandscaperComponent. It keeps them in an options list and a parallel
 * values list, and writes the chosen value back into the field's Identifier through the container.
 * SetContainer must run before Create, and Destroy assumes Create has run, while Refresh and the
 * active-changed handler touch the dropdown only once it exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Drawer for LandscaperTriggerData references. Displays available Landscaper options.
    /// </summary>
    [FieldDrawer(typeof(LandscaperTriggerData))]
    [Preserve]
    public class LandscaperReferenceDrawer : IFieldDrawer
    {
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IObjectSerializer _objectSerializer;

        private IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;

        public LandscaperReferenceDrawer(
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
            // The selection callback below captures this same reference object, so each pick
            // mutates it and then stores it again through the container.
            LandscaperTriggerData reference = (LandscaperTriggerData)_container.GetValue();
            var options = new List<UITextMeshDropdown.Option>();
            var values = new List<string>();

            options.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText("LevelEditor/None"),
                _localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // Index 0 always maps to this sentinel, so an Identifier that matches no landscaper
            // leaves the dropdown on None.
            values.Add("NoLandscaper");

            int defaultDropdownValue = 0;
            // Starts at 1 because slot 0 belongs to None, and it advances only when an option is
            // appended, so it always equals the index of the option just added.
            int currentIndex = 1;

            // Get all landscaper names from map entities
            foreach (var entity in _levelEditorFacade.MapEntities.All)
            {
                var landscaper = entity.Blueprint.GetComponentBlueprint<Common.Entities.Adventure.LandscaperComponent>();
                if (landscaper == null)
                    continue;

                // The Name field is found by the assembly-qualified type name of the component's
                // overridable data and read from the entity through the serializer; entities with
                // no Name value are skipped.
                string componentName = landscaper.CreateOverridableData().GetType().AssemblyQualifiedName;
                object nameValue = entity.GetFieldValue(componentName, "Name", _objectSerializer);
                if (nameValue == null)
                    continue;

                string name = nameValue.ToString();
                // Duplicate names are dropped, and so is a landscaper named NoLandscaper. Example:
                // names A, A, B give options None, A, B, and an Identifier of B selects index 2.
                if (values.Contains(name))
                    continue;

                options.Add(new UITextMeshDropdown.Option(name, ""));
                values.Add(name);

                if (reference.Identifier == name)
                    defaultDropdownValue = currentIndex;

                currentIndex++;
            }

            _dropdown = menuFactory.CreateTextMeshDropdown(
                _container.Parent,
                _container.LocalizedName,
                _container.LocalizedTooltip,
                options.ToList(),
                defaultDropdownValue,
                x =>
                {
                    // x is the dropdown index, which lines up with values because both lists were
                    // filled in step.
                    reference.Identifier = values[x];
                    _container.SetValue(reference, true);
                });
            _dropdown.Interactable = _container.IsActive;

            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_dropdown != null)
                _dropdown.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            if (_dropdown != null)
                _dropdown.Active = shouldShow;
        }

        public void Destroy()
        {
            // Unsubscribes first so a later active change cannot reach the destroyed dropdown.
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;
        }
    }
}
