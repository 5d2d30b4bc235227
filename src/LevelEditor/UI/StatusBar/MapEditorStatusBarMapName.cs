/*
 * Keeps the level editor status bar showing the current map's name: on injection it subscribes to
 * map loads and, if a map is already loaded, shows its metadata name at once.
 */
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using Zenject;

namespace LevelEditor.UI.StatusBar
{
    using UnityEngine;

    public class MapEditorStatusBarMapName : MonoBehaviour
    {
        [SerializeField] private UITextMesh _mapNameText;
        
        [Inject] private ILevelEditorFacade _editorFacade;
        [Inject] private ILocalizationHandler _localization;
        
        [Inject]
        private void Initialize()
        {
            _editorFacade.Serialization.OnMapLoaded += HandleMapLoaded;

            var map = _editorFacade.Serialization.GetMap();
            if (map != null) SetName(map.Metadata.Name);
        }

        private void OnDestroy()
        {
            _editorFacade.Serialization.OnMapLoaded -= HandleMapLoaded;
        }

        private void HandleMapLoaded(MapSerializationPayload payload)
        {
            SetName(payload.Name);
        }
        
        private void SetName(string mapName)
        {
            // The name is looked up as a localization key with itself as the second argument, and
            // the result is then inserted into the "LevelEditor/StatusBar/MapName" text.
            string localizedMapName = _localization.TryGetText(mapName, mapName);
            _mapNameText.Text = _localization.GetText("LevelEditor/StatusBar/MapName", localizedMapName);
        }
    }
}
