/*
 * Lets a level-editor field holding a TeleportReference be set from a dropdown of teleport node
 * names found on the current map. The registered drawer only keeps its injected services and the
 * container given by SetContainer. Create passes them to a TeleportReferenceDrawerInstance, which
 * builds the UI at once, so SetContainer has to run first. Refresh and Destroy are forwarded to
 * that instance. The instance keeps a list of identifier strings parallel to the dropdown options,
 * writes the chosen string back through the container, and follows the container's active state to
 * enable or disable the dropdown.
 */
using Fennelia.SongsOfConquest.LevelEditor.Drawers;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.Common.Rulebook;
using SongsOfConquest.Common.Scenarios;
using SongsOfConquest.LevelEditor;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [FieldDrawer(typeof(TeleportReference))]
    [Preserve]
    public class TeleportReferenceDrawer : IFieldDrawer
    {
        /// <summary>
        /// The three services are only stored here and handed to each instance that Create builds.
        /// </summary>
        private readonly ILocalizationHandler _localizationHandler;
        private readonly ILevelEditorFacade _levelEditorFacade;
        private readonly IObjectSerializer _objectSerializer;

        /// <summary>
        /// Set by SetContainer and read by the instance constructor, which immediately calls
        /// GetValue on it.
        /// </summary>
        private IFieldContainer _container;
        /// <summary>
        /// Null before Create and after Destroy, so Refresh and Destroy do nothing in those states.
        /// </summary>
        private TeleportReferenceDrawerInstance _drawer;


        public TeleportReferenceDrawer(ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade,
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

        /// <summary>
        /// Builds the UI for the container stored by SetContainer; the instance reads the field
        /// value during construction.
        /// </summary>
        public void Create(IMenuFactoryCollection menuFactory)
        {
            _drawer = new TeleportReferenceDrawerInstance(menuFactory, _container, _localizationHandler,
                _levelEditorFacade, _objectSerializer);
        }

        public void Refresh(bool shouldShow)
        {
            _drawer?.Refresh(shouldShow);
        }

        /// <summary>
        /// Tears down the instance's UI and drops it, so a later Refresh is a no-op until Create
        /// runs again.
        /// </summary>
        public void Destroy()
        {
            _drawer?.Destroy();
            _drawer = null;
        }
    }

    /// <summary>
    /// Owns the row and dropdown for one teleport reference field, from construction until Destroy.
    /// </summary>
    public class TeleportReferenceDrawerInstance
    {
        /// <summary>
        /// Kept so Destroy can unsubscribe from OnActiveChanged.
        /// </summary>
        private IFieldContainer _container;
        /// <summary>
        /// Row that holds the dropdown; toggling it in Refresh shows or hides the whole field.
        /// </summary>
        private IUITransform _layoutParent;
        private IUITextMeshDropdown _dropdown;

        /// <summary>
        /// Offers None, then the name of every named teleport node on the map, each once.
        /// </summary>
        public TeleportReferenceDrawerInstance(IMenuFactoryCollection menuFactory, IFieldContainer container,
            ILocalizationHandler localizationHandler, ILevelEditorFacade levelEditorFacade, IObjectSerializer objectSerializer)
        {
            _container = container;
            // The container must hold a TeleportReference; any other value makes this cast throw.
            var reference = (TeleportReference)container.GetValue();
            var options = new System.Collections.Generic.List<UITextMeshDropdown.Option> { new UITextMeshDropdown.Option(localizationHandler.GetText("LevelEditor/None"), localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)) };
            // Parallel to options: position i in values is the identifier stored when option i is
            // picked, so picking None stores an empty string.
            var values = new System.Collections.Generic.List<string> { string.Empty };

            foreach (ILevelEditorMapEntity entity in levelEditorFacade.MapEntities.All)
            {
                // Map entities whose blueprint has no TeleportNodeComponent are ignored.
                if (!entity.Blueprint.TryGetComponentBlueprint(out TeleportNodeComponent node))
                    continue;

                // The entity's override, while it is on, wins over the blueprint's default name.
                var data = (TeleportNodeComponentOverridableData)node.CreateOverridableData();
                // Field overrides on an entity are keyed by the assembly-qualified name of the
                // overridable data type.
                string component = data.GetType().AssemblyQualifiedName;
                // Example: override on with value "North" gives "North"; override on but value
                // null falls back to data.Name; override off always uses data.Name.
                string name = (entity.GetFieldOverridden(component, nameof(data.Name)) ? entity.GetFieldValue(component, nameof(data.Name), objectSerializer)?.ToString() : null) ?? data.Name;
                // Nodes with no name are left out, and a repeated name is kept only for the first
                // entity that has it, so every name maps to one option.
                if (string.IsNullOrEmpty(name) || values.Contains(name))
                    continue;

                options.Add(new UITextMeshDropdown.Option(name, string.Empty));
                values.Add(name);
            }

            _layoutParent = menuFactory.CreateHorizontalLayout(container.Parent);
            // A stored identifier that matches no listed name, such as one whose node was renamed
            // or removed, makes IndexOf return -1, so Max shows None; the stored value stays
            // unchanged until the user picks.
            _dropdown = menuFactory.CreateTextMeshDropdown(_layoutParent, container.LocalizedName, container.LocalizedTooltip,
                options, System.Math.Max(0, values.IndexOf(reference.Identifier)), x =>
                {
                    // The lambda changes the same reference object read at construction and maps
                    // the dropdown position through values.
                    reference.Identifier = values[x];
                    container.SetValue(reference);
                });
            // Starts enabled or disabled to match the container; HandleContainerActiveChanged
            // keeps it in step afterwards.
            _dropdown.Interactable = container.IsActive;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        private void HandleContainerActiveChanged(bool isActive)
        {
            _dropdown.Interactable = isActive;
        }

        public void Refresh(bool shouldShow)
        {
            _layoutParent.Active = shouldShow;
        }

        /// <summary>
        /// Unsubscribes first and clears the value callback before destroying, so neither the
        /// active handler nor the callback can reach the destroyed dropdown. Both UI fields are
        /// nulled, so this runs once per instance.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;

            _dropdown.OnDropdownValueChanged = null;
            _dropdown.Destroy();
            _dropdown = null;

            _layoutParent.Destroy();
            _layoutParent = null;
        }
    }
}
