/*
 * Saves a copy of the open level under its path name plus "_autosave" once 60 seconds pass with no
 * key press after an edit. A level change arms the save by recording the open map's path name and
 * resetting the timer, and any key press resets the timer. Tick adds frame time and saves only
 * while the armed name still matches the open map, then disarms until the next change.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using SongsOfConquest.Client.InputManagement;
    using Zenject;
    using UnityEngine;

    public class LevelEditorAutosaver : ITickable, IDisposable
    {
        private readonly ILevelEditorFacade _facade;
        private readonly IInputManager _inputManager;
        /// <summary>
        /// Path name of the map edited since the last autosave; cleared once that autosave runs.
        /// </summary>
        private string _canAutosave = string.Empty;
        private float _timer;

        public LevelEditorAutosaver(ILevelEditorFacade facade, IInputManager inputManager)
        {
            _facade = facade;
            _inputManager = inputManager;
            _inputManager.AddInputCallback(InputLevel.RAW, new AnyKeyCallback(HandleAnyKeyPressed));
            _facade.Render.OnLevelChanged += HandleLevelChanged;
        }

        public void Tick()
        {
            _timer += Time.deltaTime;
            // Comparing against the open map's name stops a save if another map was loaded after
            // the edit: edit map A, load map B within the minute, and the names differ, so B is
            // not saved.
            if (_timer >= 60f && _canAutosave == _facade.Serialization.GetMap().Metadata.PathName)
            {
                Autosave();
                // The timer is not reset here; it keeps growing until the next level change or key
                // press resets it.
                _canAutosave = string.Empty;
            }
        }

        public void HandleAnyKeyPressed()
        {
            _timer = 0f;
        }

        private void Autosave()
        {
            var mapName = _facade.Serialization.GetMap().Metadata.PathName;
            // A failed save is only logged; the level stays armed-off until another change.
            _facade.Serialization.SaveLevel(mapName + "_autosave", true).Wait(error =>
            {
                if (error != FileErrorCodes.Success)
                {
                    Debug.Log($"Failed to auto save {mapName}: {error}");
                }
            });
        }

        public void Dispose()
        {
            _facade.Render.OnLevelChanged -= HandleLevelChanged;
            _inputManager.Unregister(this);
        }

        private void HandleLevelChanged()
        {
            _canAutosave = _facade.Serialization.GetMap().Metadata.PathName;
            _timer = 0f;
        }
    }
}
