/*
 * Lets the user point a HostileReference at a hostile on the current map by picking its identifier
 * from a dropdown. The IFieldDrawer wrapper only stores the container and its dependencies. Create
 * builds a HostileReferenceDrawerInstance, which gathers identifiers from map entities with a
 * hostile or random-hostile component, builds the options and writes the chosen name back through
 * the container. Refresh and Destroy forward to the instance and do nothing before Create. The
 * static TryGetIdentifier helper is also used by the broken-reference drawer.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor.Components;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(HostileReference))]
    [Preserve]
    public class HostileReferenceDrawer : IFieldDrawer
    {
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;
        private readonly IFieldDrawerPool _fieldDrawerPool;

        private IFieldContainer _container;
        private HostileReferenceDrawerInstance _drawer;

        public HostileReferenceDrawer(ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, 
            IObjectSerializer objectSerializer, IFieldDrawerPool fieldDrawerPool)
        {
            _localizationHandler = localizationHandler;
            _levelEditorFacade = levelEditorFacade;
            _objectSerializer = objectSerializer;
            _fieldDrawerPool = fieldDrawerPool;
        }
        
        public void SetContainer(IFieldContainer container)
        {
            _container = container;
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            // All UI and subscriptions live in the instance; this wrapper holds none of its own.
            _drawer  = new HostileReferenceDrawerInstance(menuFactory, _container, _localizationHandler, _levelEditorFacade, 
                _objectSerializer, _fieldDrawerPool);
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
    /// Builds its whole UI in the constructor, so the dropdown exists as soon as the object does;
    /// Destroy returns the dropdown to the pool.
    /// </summary>
    public class HostileReferenceDrawerInstance
    {
        private IUITransform _group;
        private IUITextMeshDropdown _dropdown;
        private IFieldContainer _container;
        private IFieldDrawerPool _fieldDrawerPool;

        public HostileReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container, 
            ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, 
            IObjectSerializer objectSerializer, IFieldDrawerPool fieldDrawerPool)
        {
            _container = container;
            _fieldDrawerPool = fieldDrawerPool;
          
            // Read once and mutated by the selection callback before being written back.
            var reference = (HostileReference) container.GetValue();
            
            var options = new List<UITextMeshDropdown.Option>();
            var values = new List<string>();
            
            // Option 0 is always None, stored as the value NoReference. Options and values grow
            // together and stay index-aligned, so a reference that matches no map identifier
            // selects None.
            options.Add(new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"), 
                localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            values.Add("NoReference");
            var selectedOption = 0;
            var index = 1;
            // Example: entities with identifiers A, B, A give options None, A, B at indices 0 to
            // 2; if reference.name is B, selectedOption becomes 2.
            foreach (var component in levelEditorFacade.MapEntities.All)
            {
                string identifier;

                // The hostile component is tried first; the random-hostile lookup runs only if the
                // first one fails.
                if (TryGetIdentifier<IsHostileComponent,
                        IsHostileComponentOverridableData>(component, objectSerializer, out identifier) ||
                    TryGetIdentifier<IsRandomHostileComponent,
                        IsRandomHostileComponentOverridableData>(component, objectSerializer, out identifier))
                {
                    // Duplicate identifiers are dropped, and index advances only for added
                    // options, which keeps it equal to the option's position. An identifier equal
                    // to NoReference is also skipped, since that value is already present.
                    if (!values.Contains(identifier))
                    {
                        options.Add(new UITextMeshDropdown.Option(identifier));
                        values.Add(identifier);

                        if (reference.name == identifier)
                        {
                            selectedOption = index;
                        }
                        index++;
                    }
                }
            }

            // The vertical group (argument 8) is what Refresh shows and hides.
            _group = menuFactory.CreateVerticalLayout(container.Parent, 8);
            // Taken from the pool, so Destroy despawns it instead of destroying it; the callback
            // maps the selected index back through values.
            _dropdown = _fieldDrawerPool.SpawnTextMeshDropdown(menuFactory, _group,
                container.LocalizedName, container.LocalizedTooltip, options.ToList(), selectedOption, 
                x =>
                {
                    reference.name = values[x];
                    container.SetValue(reference);
                });
            _dropdown.Interactable = container.IsActive;
            _container.OnActiveChanged += HandleActiveChanged;
        }

        private void HandleActiveChanged(bool isActive)
        {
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
        /// The dropdown's callback is cleared before it returns to the pool, so a reused dropdown
        /// does not write into this container.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleActiveChanged;
            if (_dropdown != null)
            {
                _dropdown.OnDropdownValueChanged = null;
                _fieldDrawerPool.DespawnTextMeshDropdown(_dropdown);
            }
            _group.Destroy();
            _dropdown = null;
            _group = null;
        }

        /// <summary>
        /// Looks for a TBlueprint component on the entity's blueprint and, if present, reads the
        /// entity's Identifier field keyed by the type name of that component's overridable data.
        /// Returns false with an empty identifier when the component is missing or the value is
        /// null; otherwise it converts the value with ToString.
        /// </summary>
        internal static bool TryGetIdentifier<TBlueprint, TOverridableData>(ILevelEditorMapEntity entity,
            IObjectSerializer objectSerializer, out string identifier)
            where TBlueprint : class, IMapEntityComponentBlueprint
            where TOverridableData : IMapEntityComponentOverridableData
        {
            identifier = string.Empty;
            if (entity.Blueprint.TryGetComponentBlueprint<TBlueprint>(out var blueprint))
            {
                // An overridable-data object is created only to learn its assembly-qualified type
                // name; the cast throws if the blueprint produces another type.
                var overridableData = (TOverridableData)blueprint.CreateOverridableData();
                var typeName = overridableData.GetType().AssemblyQualifiedName;
                var value = entity.GetFieldValue(typeName, "Identifier", objectSerializer);
                if (value == null)
                {
                    return false;
                }
                identifier = value.ToString();
                return true;
            }
            return false;
        }
    }
}
