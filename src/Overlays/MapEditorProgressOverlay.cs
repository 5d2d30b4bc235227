/*
 * Full-screen overlay for long level editor operations, showing a message next to a rotating
 * sprite. Open shows it and starts the rotation. Close hides it, cleans up the rotation and raises
 * OnClosed.
 */
using System;
using SongsOfConquest.Client.UI;
using UnityEngine;
namespace SongsOfConquest.LevelEditor.Overlays
{
    public class MapEditorProgressOverlay : MonoBehaviour, Fennelia.UI.Menu.IWindow
    {
        [SerializeField]
        private RotateSpriteInterval _rotateSpriteInterval;
        [SerializeField]
        private UITextMesh _text;

        private void Awake()
        {
            // Stretches over its parent once, when the component wakes.
            GetComponent<UITransform>().FillParent();
        }

        /// <summary>
        /// Can be called while the overlay is open to change the message.
        /// </summary>
        public void SetText(string text) { _text.Text = text; }
        public Action OnClosed { get; set; }
        public bool ShowFromStart => false;
        public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Primary;
        public bool IsOpen => gameObject.activeSelf;
        public void Open() { gameObject.SetActive(true); _rotateSpriteInterval.StartRotation(); }
        public void Close() { gameObject.SetActive(false); _rotateSpriteInterval.CleanUp(); OnClosed?.Invoke(); }
    }
}
