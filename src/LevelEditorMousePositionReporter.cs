/*
 * Shows the grid coordinate and elevation under the primary pointer in a text field every frame.
 * The text is cleared while the pointer is over UI or misses the map.
 */
using SongsOfConquest.Client.InputManagement;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMousePositionReporter : MonoBehaviour
    {
        [SerializeField] private UITextMesh _mousePositionText;
        [SerializeField] private bool _hideDebugInfo;

        [Inject]
        private ILevelEditorFacade _facade;
        
        [Inject]
        private IInputManager _inputManager;

        private void Start()
        {
            _mousePositionText.Text = string.Empty;
        }

        private void Update()
        {
            // Does nothing until the input manager has been injected.
            if(_inputManager == null) return;
            
            if(_inputManager.Screen.Primary.IsOverUI)
            {
                _mousePositionText.Text = string.Empty;
                return;
            }
            
            // The object raycaster is skipped, so the point comes from the map itself. For
            // example, a hit at (12, 7) with elevation 2 shows "(12 , 7, 2)".
            if(_facade.Render.ScreenToWorldPoint(_inputManager.Screen.Primary.Position, out var gridCoord, useObjectRaycaster: false))
            {
                var _elevationAt = _facade.Render.GetElevationAt(gridCoord);
                _mousePositionText.Text = $"({gridCoord.x} , {gridCoord.y}, {_elevationAt})";
            }
            else
            {
                _mousePositionText.Text = string.Empty;
            }
        }
    }
}
