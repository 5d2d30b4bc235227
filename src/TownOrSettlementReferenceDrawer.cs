/*
 * Lets a level-editor field holding a TownOrSettlementReference be set from a dropdown of the
 * identifiers of town and settlement entities on the map. The registered drawer stores its
 * services and the container from SetContainer, and Create hands them to a
 * TownOrSettlementReferenceDrawerInstance, which reads the field value at once. The instance
 * builds options and a parallel list of identifier strings, works out the starting position while
 * building, and on selection writes the chosen string back with container.SetValue(reference,
 * true). It also keeps the dropdown's interactable state in step with the container's active
 * state.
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
    [FieldDrawer(typeof(TownOrSettlementReference))]
    [Preserve]
    public class TownOrSettlementReferenceDrawer : IFieldDrawer
    {
        /// <summary>
        /// Services stored here only to be passed to the instance built in Create.
        /// </summary>
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;

        /// <summary>
        /// Must be set before Create, since the instance reads its value during construction.
        /// </summary>
        private IFieldContainer _container;
        /// <summary>
        /// Null before Create and after Destroy; the null-conditional calls make Refresh and
        /// Destroy do nothing then.
        /// </summary>
        private TownOrSettlementReferenceDrawerInstance _drawer;

        public TownOrSettlementReferenceDrawer(ILocalizationHandler localizationHandler,
            ILevelEditorFacade levelEditorFacade,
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
            _drawer = new TownOrSettlementReferenceDrawerInstance(menuFactory, _container, _localizationHandler,
                _levelEditorFacade, _objectSerializer);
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
    /// Owns the vertical group and dropdown for one town-or-settlement reference field.
    /// </summary>
    public class TownOrSettlementReferenceDrawerInstance
    {
        private readonly IFieldContainer _container;
        private IUITextMeshDropdown _dropdown;
        private IUITransform _group;

        public TownOrSettlementReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container,
            ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade,
            IObjectSerializer objectSerializer)
        {
            _container = container;

            // The container must hold a TownOrSettlementReference or this cast throws.
            TownOrSettlementReference reference = (TownOrSettlementReference) container.GetValue();

            List<UITextMeshDropdown.Option> options = new List<UITextMeshDropdown.Option>();
            List<string>
                values = new List<string>(); // Keep track of the identifier values for each option respectively
            options.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"),
                localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // Choosing None stores this fixed string as the identifier rather than an empty one.
            values.Add("NoTownOrSettlementReference");
            // Stays 0, the None position, when no listed identifier equals the stored one.
            int index = 0;
            int optionIndex = 1; // Track valid option indices as we go
            foreach (ILevelEditorMapEntity entity in levelEditorFacade.MapEntities.All)
            {
                // Only Town or Settlement blueprints that also carry an AgnosticTownComponent are
                // listed.
                if (entity.Blueprint.Category is MapEntityCategory.Town or MapEntityCategory.Settlement &&
                    entity.Blueprint.TryGetComponentBlueprint(out AgnosticTownComponent agnosticTownComponent))
                {
                    // The entity's field values are looked up by the assembly-qualified name of
                    // the component's overridable data type.
                    string componentType = agnosticTownComponent.CreateOverridableData().GetType()
                        .AssemblyQualifiedName;
                    // Entities whose Identifier field value is null are skipped.
                    object identifierValue = entity.GetFieldValue(componentType, "Identifier", objectSerializer);
                    if (identifierValue != null)
                    {
                        string identifier = identifierValue.ToString();
                        // Repeats are dropped. Example: entities A, A, B with B stored give
                        // options None, A, B; the second A adds nothing and index ends at 2.
                        if (!values.Contains(identifier))
                        {
                            options.Add(new UITextMeshDropdown.Option(identifier, ""));
                            values.Add(identifier);
                            if (reference.Identifier == identifier)
                            {
                                index = optionIndex;
                            }

                            // Advanced only when an option is added, so it always equals the
                            // position the next added option will take.
                            optionIndex++;
                        }
                    }
                }
            }

            // The dropdown sits in its own vertical group, which Refresh shows or hides.
            _group = menuFactory.CreateVerticalLayout(container.Parent);
            // options.ToList() passes a copy, so later changes to the local list would not reach
            // the dropdown.
            _dropdown = menuFactory.CreateTextMeshDropdown(_group, container.LocalizedName, container.LocalizedTooltip,
                options.ToList(), index,
                x =>
                {
                    // Maps the dropdown position to its identifier through values and changes the
                    // reference read at construction.
                    reference.Identifier = values[x];
                    container.SetValue(reference, true);
                });

            _dropdown.Interactable = _container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            // The null check lets a late active-state event after Destroy do nothing.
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
        /// Unsubscribes and clears the callback before destroying the dropdown and group, then
        /// nulls them.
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
