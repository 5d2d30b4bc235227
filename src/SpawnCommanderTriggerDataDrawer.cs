/*
 * Edits a SpawnCommanderTriggerData by offering a dropdown of the identifiers of map entities
 * whose commander spawnpoint is set to be triggered, after a leading none entry. Create scans
 * every map entity once and builds parallel lists of options and stored values. The selection
 * callback maps the chosen index back through the values list into the identifier on the
 * container's value. The dropdown sits in its own vertical layout, so Refresh hides it by toggling
 * that layout. Destroy releases the dropdown before the layout.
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
    using SongsOfConquest.Server;
    using UnityEngine.Scripting;

    [FieldDrawer(typeof(SpawnCommanderTriggerData))]
    [Preserve]
    public class SpawnCommanderTriggerDataDrawer : IFieldDrawer
    {
        private ILevelEditorFacade _levelEditorFacade;
        private ILocalizationHandler _localizationHandler;
        private IObjectSerializer _objectSerializer;
        private IFieldContainer _container;
        private IUITransform _layoutParent;
        private IUITextMeshDropdown _dropdown;

        public SpawnCommanderTriggerDataDrawer(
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
            SpawnCommanderTriggerData reference = (SpawnCommanderTriggerData)_container.GetValue();
            // dropdownOptions and values stay in step index for index, and the selection callback
            // relies on this.
            List<UITextMeshDropdown.Option> dropdownOptions = new ();
            List<string> values = new ();

            dropdownOptions.Add(new UITextMeshDropdown.Option(_localizationHandler.GetText("LevelEditor/None"), _localizationHandler.TryGetText("LevelEditor/None/Tooltip", string.Empty)));
            // The none entry stores the literal "NoTrigger" as its identifier.
            values.Add("NoTrigger");
            // position stays at 0, the none entry, unless an entity matches the current
            // identifier; current is the index the next added option will take.
            int position = 0;
            int current = 1;

            foreach (ILevelEditorMapEntity entity in _levelEditorFacade.MapEntities.All)
            {
                var spawnPointComponent = entity.Blueprint.GetComponentBlueprint<CommanderSpawnpointComponent>();

                if (spawnPointComponent != null)
                {
                    // A fresh overridable data object is made only to get its type's
                    // assembly-qualified name, which keys the field values stored on the entity.
                    var overridableData = (CommanderSpawnpointComponentOverridableData)spawnPointComponent.CreateOverridableData();

                    string assemblyName = overridableData.GetType().AssemblyQualifiedName;

                    object type = entity.GetFieldValue(assemblyName, "Type", _objectSerializer);

                    // Entities with no stored Type are skipped, and so are spawnpoints of any
                    // other type.
                    if (type != null && (CommanderSpawnPointType)type == CommanderSpawnPointType.TriggeredSpawnpoint)
                    {
                        // With no stored identifier this is null, which gives an option with null
                        // text and stores null when it is chosen.
                        string fieldValue = entity.GetFieldValue(assemblyName, "Identifier", _objectSerializer)?.ToString();
                        dropdownOptions.Add(new UITextMeshDropdown.Option(fieldValue, string.Empty));
                        values.Add(fieldValue);

                        // If several entities share the identifier, later matches overwrite
                        // position, so the last one is selected.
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
            // Subscribed after the starting Interactable copy, so later active changes keep the
            // dropdown in sync.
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
