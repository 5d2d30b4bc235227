/*
 * Keeps the level editor's persistent mini-map window in step with the edited map. After injection
 * it listens for map loads, map settings changes and camera selection changes. Each of these
 * rebuilds the preview from the map's starting locations, size and team colours. Refreshes are
 * skipped while the window is hidden, and Open refreshes to catch up.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Zenject;
namespace SongsOfConquest.LevelEditor.MiniMap
{
    public class MapEditorMiniMapWindow : MonoBehaviour, Fennelia.UI.Menu.IWindow
    {
        [SerializeField]
        private MiniMapPreviewHandler _previewHandler;
        [Inject]
        private IMapEntityManifestRetriever _manifestRetriever;
        [Inject]
        private IObjectSerializer _objectSerializer;
        [Inject]
        private ILevelEditorFacade _facade;
        [Inject]
        private ICameraTool _cameraTool;

        public Action OnClosed { get; set; }

        [Inject]
        private void Initialize()
        {
            _facade.Serialization.OnMapLoaded += HandleMapLoaded;
            _facade.Serialization.OnMapSettingsChanged += HandleMapSettingsChanged;
            _cameraTool.OnSelectedEntityChanged += HandleSelectedEntityChanged;
        }

        private void OnDestroy()
        {
            // _facade is null if injection never ran, and in that case nothing was subscribed.
            if (_facade != null)
            {
                _facade.Serialization.OnMapLoaded -= HandleMapLoaded;
                _facade.Serialization.OnMapSettingsChanged -= HandleMapSettingsChanged;
                _cameraTool.OnSelectedEntityChanged -= HandleSelectedEntityChanged;
            }
        }

        public bool ShowFromStart => true;
        public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Persistent;
        public bool IsOpen => gameObject.activeSelf;
        public void Open() { gameObject.SetActive(true); RefreshContents(); }
        /// <summary>
        /// The preview is hidden before the window deactivates.
        /// </summary>
        public void Close() { _previewHandler.Hide(); gameObject.SetActive(false); OnClosed?.Invoke(); }
        private void HandleMapLoaded(MapSerializationPayload obj) { RefreshContents(); }
        private void HandleMapSettingsChanged() { RefreshContents(); }
        private void HandleSelectedEntityChanged() { RefreshContents(); }

        private void RefreshContents()
        {
            // Events that arrive while the window is hidden are dropped. Open calls this again
            // when the window is shown.
            if (!gameObject.activeSelf) { return; }
            MapFormat map = _facade.Serialization.GetMap();
            // Starting locations are read from the map's objects using the manifest retriever and
            // object serializer.
            List<MiniMapPreviewStartingLocation> startingLocations = MiniMapPreviewStartingLocation.ExtractStartingLocations(map, _manifestRetriever, _objectSerializer);
            _previewHandler.Refresh(startingLocations, map.Metadata.Size, _facade.Serialization.GetAllTeamColors(), false);
        }
    }
}
