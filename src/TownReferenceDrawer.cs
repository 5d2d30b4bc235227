/*
 * Lets a level-editor field holding a TownReference be set from a dropdown of the identifiers of
 * town entities on the map; unlike the town-or-settlement drawer, settlements are not listed. The
 * registered drawer stores its services and the container from SetContainer, then Create builds a
 * TownReferenceDrawerInstance that reads the field value at once. The instance builds options with
 * a parallel identifier list, works out the starting position as it goes, and on selection writes
 * the chosen string back with container.SetValue(reference, true), while following the container's
 * active state.
 */
using System.Collections.Generic;
using System.Linq;
using Fennelia.SongsOfConquest.LevelEditor.Drawers;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate.Corruption.Definitions;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Rulebook;
using SongsOfConquest.Common.Scenarios;
using UnityEngine.Scripting;
using AbstractCollider = Fennelia.Cartography.Collider.AbstractCollider;
using Color = Fennelia.Utilities.Color;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(TownReference))]
    [Preserve]
    public class TownReferenceDrawer : IFieldDrawer
    {
        /// <summary>
        /// Stored only to be passed to the instance built in Create.
        /// </summary>
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;

        /// <summary>
        /// Needed before Create, since the instance reads the value in its constructor.
        /// </summary>
        private IFieldContainer _container;
        /// <summary>
        /// Null before Create and after Destroy, which turns Refresh and Destroy into no-ops.
        /// </summary>
        private TownReferenceDrawerInstance _drawer;

        public TownReferenceDrawer(ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade,
            IObjectSerializer objectSerializer)
        {
            _localizationHandler = localizationHandler;
            _levelEditorFacade = levelEditorFacade;
            _objectSerializer = objectSerializer;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new TownReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _levelEditorFacade,
                _objectSerializer);
        }

        public void Refresh(bool shouldShow)
        {
            _drawer?.Refresh(shouldShow);
        }

        public void Destroy()
        {
            _drawer?.Destroy();
            _drawer = null;
        }
    }

    /// <summary>
    /// Owns the vertical group and dropdown for one town reference field.
    /// </summary>
    public class TownReferenceDrawerInstance
    {
        private readonly IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;
        private IUITransform _group;

        public TownReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container,
            ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade,
            IObjectSerializer objectSerializer)
        {
            _container = container;

            // The container must hold a TownReference or this cast throws.
            TownReference reference = (TownReference) container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
            List<string>
                values = new List<string>(); // Keep track of the identifier values for each option respectively
            options.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"),
                localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // The fixed string stored as the identifier when None is chosen.
            values.Add("NoTownReference");
            // Stays at the None position when the stored identifier matches no town.
            int index = 0;
            int optionIndex = 1; // Track valid option indices as we go
            foreach (ILevelEditorMapEntity entity in levelEditorFacade.MapEntities.All)
            {
                // Only the Town category qualifies, and the blueprint must also have an
                // AgnosticTownComponent.
                if (entity.Blueprint.Category == MapEntityCategory.Town &&
                    entity.Blueprint.TryGetComponentBlueprint(out AgnosticTownComponent agnosticTownComponent))
                {
                    // Entity field values are keyed by the assembly-qualified name of the
                    // overridable data type.
                    string componentType = agnosticTownComponent.CreateOverridableData().GetType()
                        .AssemblyQualifiedName;
                    // A null Identifier value leaves the entity out of the list.
                    object identifierValue = entity.GetFieldValue(componentType, "Identifier", objectSerializer);
                    if (identifierValue != null)
                    {
                        string identifier = identifierValue.ToString();
                        // Only the first town with a given identifier is listed. Example: towns X,
                        // Y, X with Y stored give None, X, Y and index 2.
                        if (!values.Contains(identifier))
                        {
                            options.Add(new UITextMeshDropdown.Option(identifier, ""));
                            values.Add(identifier);
                            if (reference.Identifier == identifier)
                            {
                                index = optionIndex;
                            }

                            // Kept equal to the position the next added option will occupy.
                            optionIndex++;
                        }
                    }
                }
            }

            // Own vertical group, so Refresh can hide the whole field.
            _group = menuFactory.CreateVerticalLayout(container.Parent);
            _dropdown = menuFactory.CreateTextMeshDropdown(_group, container.LocalizedName, container.LocalizedTooltip,
                options.ToList(), index,
                x =>
                {
                    // Converts the dropdown position through values and changes the reference read
                    // at construction.
                    reference.Identifier = values[x];
                    container.SetValue(reference, true);
                });

            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            // Guards against an active-state event arriving after Destroy nulled the dropdown.
            if (_dropdown != null)
            {
                _dropdown.Interactable = isActive;
            }
        }

        public void Refresh(bool shouldShow)
        {
            if (_group != null)
            {
                _group.Active = shouldShow;
            }
        }

        /// <summary>
        /// Unsubscribes, clears the callback, then destroys the dropdown and group and nulls both.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;

            _group.Destroy();
            _group = null;
        }
    }
}
