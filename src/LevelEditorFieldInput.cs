/*
 * Listens for the start of each primary screen press. It raycasts the current EventSystem at the
 * pointer position and passes the first hit's transform to OnTransformClicked, doing nothing when
 * nothing is hit. The subscription is made in the constructor and lasts until Dispose.
 */
using SongsOfConquest.Client.InputManagement;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorFieldInput : IDisposable
    {
        private readonly IInputManager _inputManager;

        /// <summary>
        /// This list is reused for every press; EventSystem.RaycastAll clears it before filling it.
        /// </summary>
        private readonly List<RaycastResult> _raycastResults;

        public Action<Transform> OnTransformClicked;

        public LevelEditorFieldInput(IInputManager inputManager)
        {
            _inputManager = inputManager;

            _inputManager.Screen.Primary.OnStart += HandlePrimary;

            _raycastResults = new List<RaycastResult>();
        }

        public void Dispose()
        {
            _inputManager.Screen.Primary.OnStart -= HandlePrimary;
        }

        private void HandlePrimary()
        {
            EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current)
            {
                position = _inputManager.Screen.Primary.Position,
            }, _raycastResults);

            if (_raycastResults.Count == 0) return;

            OnTransformClicked?.Invoke(_raycastResults[0].gameObject.transform);
        }
    }
}
