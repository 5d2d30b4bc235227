/*
 * Edits the list of custom random events stored in the loaded map's metadata, inside a level
 * editor window. Every change (add, delete, select, map load) goes through Refresh, which tears
 * down all event buttons and field drawers and rebuilds them from the current map and selection.
 * Event buttons are pooled: Despawn hides a button and queues it, and Spawn reuses queued buttons
 * before instantiating new ones. Initialize reads the map and builds the list before the window is
 * first opened, and Dispose undoes its subscriptions and returns the buttons to the pool.
 */
using System;
using System.Collections.Generic;
using Fennelia.UI.Menu;
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Adventure;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    [Serializable]
    public class RandomEventMapping
    {
        public RandomEventDefinitionData Event;
    }

    public class RandomEventsWindow : IInitializable, IDisposable, IWindow
    {
        public Action OnClosed { get; set; }

        public bool ShowFromStart => false;
        public WindowType Type => WindowType.BottomRightMenu;
        /// <summary>
        /// Open state is read straight from the container's Active flag, which only Open and Close
        /// change in this class.
        /// </summary>
        public bool IsOpen => _settings.Container.Active;


        [Serializable]
        public class Settings
        {
            public UITransform Container;
            public UITextMesh SelectedEventHeader;
            public UIButton AddNewEventButton;
            public UIButton EventButtonPrefab;
            public UITransform EventButtonParent;
            public UIButton DeleteEventButton;
            public UIButton CloseWindowButton;
            public UITransform ContentParent;
            public MapEditorMenuHandler MenuHandler;
        }

        private Settings _settings;
        private ILevelEditorFacade _facade;
        private ILevelEditorFieldFactory _fieldFactory;
        private readonly IInputManager _inputManager;
        /// <summary>
        /// Replaced on every map load. Events are added to and removed from its metadata in place,
        /// so edits land in the object GetMap returned.
        /// </summary>
        private MapFormat _currentMap;
        /// <summary>
        /// Null means nothing is selected, and Refresh then hides the delete button and shows a
        /// placeholder header.
        /// </summary>
        private RandomEventMapping _selectedData;
        private ILocalizationHandler _localizationHandler;
        private readonly IClientSettings _clientSettings;

        /// <summary>
        /// Buttons currently shown, one per event in the map's list.
        /// </summary>
        private List<UIButton> _activeEntries = new();
        /// <summary>
        /// Hidden buttons waiting for reuse by Spawn.
        /// </summary>
        private Queue<UIButton> _inactiveEntries = new();
        /// <summary>
        /// One entry per field drawn for the selected event, kept so DespawnAll can unhook and
        /// destroy them.
        /// </summary>
        private List<FieldDrawerMapping> _allMappings = new();
        
        public RandomEventsWindow(Settings settings, ILevelEditorFacade facade, ILevelEditorFieldFactory fieldFactory, IInputManager inputManager, ILocalizationHandler localizationHandler, IClientSettings clientSettings)
        {
            _settings = settings;
            _facade = facade;
            _fieldFactory = fieldFactory;
            _inputManager = inputManager;
            _localizationHandler = localizationHandler;
            _clientSettings = clientSettings;
        }

        public void Initialize()
        {
            _settings.Container.FillParent();
            _settings.AddNewEventButton.OnClicked += HandleNewEventClicked;
            _settings.DeleteEventButton.OnClicked += HandleDeleteEventClicked;
            _settings.CloseWindowButton.OnClicked += Close;
            
            // The menu handler is optional; without it the window opens only through direct calls
            // to Open.
            if (_settings.MenuHandler != null)
            {
                _settings.MenuHandler.OnOpen += Open;
            }

            _facade.Serialization.OnMapLoaded += HandleMapLoaded;
            // The map is read now rather than waiting for OnMapLoaded, so a map that is already
            // loaded shows its events.
            _currentMap = _facade.Serialization.GetMap();
            Refresh();
        }

        public void Dispose()
        {
            _settings.AddNewEventButton.OnClicked -= HandleNewEventClicked;
            _settings.DeleteEventButton.OnClicked -= HandleDeleteEventClicked;
            _settings.CloseWindowButton.OnClicked -= Close;
            _facade.Serialization.OnMapLoaded -= HandleMapLoaded;
            
            if (_settings.MenuHandler != null)
            {
                _settings.MenuHandler.OnOpen -= Open;
            }

            // Pooled buttons are hidden and queued here, not destroyed.
            DespawnAll();
        }
        
        public void Open()
        {
            // Registers ExitMenu at the window input layer so that input closes this window.
            _inputManager.AddInputCallback(InputLevel.WINDOW_LAYERS, InputActions.UI.ExitMenu, Close);
            _settings.Container.Active = true;
        }
        
        public void Close()
        {
            _inputManager.Unregister(this);
            _settings.Container.Active = false;
            
            // Fires after the container is hidden, so listeners already see IsOpen as false.
            OnClosed?.Invoke();
        }

        private void Refresh()
        {
            // Everything is rebuilt from scratch, so the buttons and drawers from the previous
            // state are removed first.
            DespawnAll();
            
            // Un-select info header.
            _settings.SelectedEventHeader.Text = string.Empty;
            
            // Spawn event buttons.
            foreach (var randomEvent in _currentMap.Metadata.CustomRandomEvents)
            {
                Spawn(randomEvent);
            }
            
            // Display info about an event, or a placeholder message.
            if (_selectedData != null)
            {
                _settings.DeleteEventButton.Active = true;
                _settings.SelectedEventHeader.Text = _selectedData.Event.UniqueName.White();

                // Gets one container and drawer per field that LevelEditorFieldDrawer finds for
                // the wrapper. Each drawer's visibility is computed once now and again on every
                // value change. Each mapping is stored so DespawnAll can later drop the lambda and
                // destroy the drawer.
                var fieldDrawers = LevelEditorFieldDrawer.GetFor(_clientSettings, _selectedData);
                foreach (var fieldDrawer in fieldDrawers)
                {
                    IFieldContainer fieldContainer = _fieldFactory.CreateContainer(fieldDrawer);
                    FieldDrawerMapping drawerMapping = _fieldFactory.CreateDrawer(_selectedData, fieldContainer);
                    drawerMapping.DataDrawer.Create(drawerMapping.MenuFactory);
                    drawerMapping.RefreshVisibility();
                    fieldContainer.OnValueChanged += () =>
                    {
                        drawerMapping.RefreshVisibility();
                    };
                    _allMappings.Add(drawerMapping);
                }
            }
            else
            {
                _settings.DeleteEventButton.Active = false;
                _settings.SelectedEventHeader.Text = _localizationHandler.GetText("LevelEditor/RandomEventsWindow/PlaceHolderHeader").WarmStone();
            }
        }

        private void HandleDeleteEventClicked()
        {
            if (_selectedData == null) 
                return;
            
             // The selection is cleared next because the wrapper would otherwise still point at an
             // event that is no longer in the map.
             _currentMap.Metadata.CustomRandomEvents.Remove(_selectedData.Event);
             
            _selectedData = null;
            Refresh();
        }

        private void HandleNewEventClicked()
        {
            // The new event gets a localized placeholder name but is not selected, so any current
            // selection stays. Example: with two events and none selected, adding leaves three
            // buttons and the placeholder header.
            _currentMap.Metadata.CustomRandomEvents.Add( new RandomEventDefinitionData
            {
                UniqueName = _localizationHandler.GetText("LevelEditor/RandomEventsWindow/PlaceHolderEventTitle"),
            });
            Refresh();
        }

        private void Spawn(RandomEventDefinitionData randomEvent)
        {
            UIButton entry = null;
            
            // Fetch or create new.
            if (_inactiveEntries.Count > 0)
            {
                entry = _inactiveEntries.Dequeue();
            }
            else
            {
                entry = UnityEngine.Object.Instantiate(_settings.EventButtonPrefab, _settings.EventButtonParent.MonoTransform).GetComponent<UIButton>();
            }
            
            entry.gameObject.SetActive(true);
            _activeEntries.Add(entry);
            
            entry.Text = randomEvent.UniqueName;
            // Captures this event. Despawn nulls OnClicked, so a reused button does not keep the
            // handler from its previous event.
            entry.OnClicked += () => { HandleRandomEventClicked(randomEvent); };
        }

        private void Despawn(UIButton entry)
        {
            entry.OnClicked = null;
            entry.gameObject.SetActive(false);
            // Moving the button to the last sibling keeps hidden pooled buttons after the visible
            // ones in the parent.
            entry.transform.SetAsLastSibling();
            _inactiveEntries.Enqueue(entry);
            _activeEntries.Remove(entry);
        }
        
        private void DespawnAll()
        {
            foreach (var mapping in _allMappings)
            {
                // Clears the RefreshVisibility lambdas added in Refresh before destroying each
                // drawer.
                mapping.FieldContainer.OnValueChanged = null;
                mapping.DataDrawer.Destroy();
            }
            _allMappings.Clear();
            // Then removes whatever the drawers left under the content area.
            _settings.ContentParent.DestroyAllChildren();
            
            // Walks backward because Despawn removes each button from _activeEntries. A forward
            // loop would shift the later entries and skip them.
            for (int i = _activeEntries.Count - 1; i >= 0; i--)
            {
                Despawn(_activeEntries[i]);
            }
            _activeEntries.Clear();
        }

        private void HandleMapLoaded(MapSerializationPayload payload)
        {
            _currentMap = _facade.Serialization.GetMap();
            // The old selection belongs to the previous map, so it is dropped before rebuilding.
            _selectedData = null;
            Refresh();
        }

        private void HandleRandomEventClicked(RandomEventDefinitionData data)
        {
            // Selection is a fresh wrapper each click; a map load clears it.
            _selectedData = new RandomEventMapping { Event = data };
            Refresh();
        }
    }
}
