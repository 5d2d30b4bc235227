/*
 * Camera navigation tool that lets the user drag the camera and tracks a single selected map
 * entity. Dragging is on only while both _isActive and _isEnabled are true: Enter and Exit set
 * _isActive, and Enable and Disable set _isEnabled. Exit and every map load clear the selection.
 * OnSelectedEntityChanged is raised only when the selection actually changes.
 */
using Zenject;
using System;

namespace SongsOfConquest.LevelEditor
{
    public class CameraTool : AbstractTool, ICameraTool, IInitializable, IDisposable
    {
        public ILevelEditorMapEntity SelectedEntity { get; private set; }

        public Action OnSelectedEntityChanged { get; set; }

        private readonly ILevelEditorCameraController _cameraController;
        private readonly ILevelEditorFacade _levelEditorFacade;

        private bool _isActive;
        private bool _isEnabled = true;

        public CameraTool(ILevelEditorCameraController cameraController, ILevelEditorFacade levelEditorFacade)
        {
            _cameraController = cameraController;
            _levelEditorFacade = levelEditorFacade;
        }

        public void Initialize()
        {
            // Subscribing here and unsubscribing in Dispose ties the deselect-on-load behaviour to
            // the container's lifetime for this tool.
            _levelEditorFacade.Serialization.OnMapLoaded += HandleMapLoaded;
        }

        public void Dispose()
        {
            _levelEditorFacade.Serialization.OnMapLoaded -= HandleMapLoaded;
        }

        protected override void HandleEnter()
        {
            // If the tool was disabled while inactive, entering leaves dragging off until Enable
            // is called, which then turns it on.
            _isActive = true;
            _cameraController.EnableDragging = _isActive && _isEnabled;
        }

        protected override void HandleExit()
        {
            _isActive = false;
            // _isActive has just become false, so dragging turns off whatever _isEnabled holds.
            _cameraController.EnableDragging = _isActive;
            SelectMapEntity(null);
        }

        public void Disable()
        {
            _isEnabled = false;
            _cameraController.EnableDragging = false;
        }

        public void Enable()
        {
            _isEnabled = true;
            // Dragging comes back only if the tool is currently entered. Enabling a tool that has
            // exited just records the flag for its next Enter.
            _cameraController.EnableDragging = _isActive;
        }

        public void SelectMapEntity(ILevelEditorMapEntity entity)
        {
            // This equality check stops the change event from firing when the same entity, or null
            // a second time, is selected again.
            if (SelectedEntity == entity)
                return;

            SelectedEntity = entity;
            OnSelectedEntityChanged.SafeInvoke();
        }

        public void DeselectMapEntity()
        {
            SelectMapEntity(null);
        }

        private void HandleMapLoaded(MapSerializationPayload payload)
        {
            DeselectMapEntity();
        }
    }
}
