/*
 * Shows one window that either pads or crops the edited map; calling Pad or Crop before opening
 * chooses which. Each of those resets the mode and values, clears the container and builds its
 * controls through the menu factory. The slider and input callbacks write into _size, _x and _y.
 * Apply then branches on the mode and changes the map taken from the serialization facade. It
 * reloads that map as a level with the current level type and internal flag, then closes the
 * window.
 */
using System;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using Zenject;
namespace SongsOfConquest.LevelEditor.LanguageBrowser
{
    public class PadCropWindow : UITransform, Fennelia.UI.Menu.IWindow
    {
        private enum Mode { Pad, Crop }
        [SerializeField]
        private UITextMesh _titleText;
        [SerializeField]
        private UITransform _container;
        [SerializeField]
        private UIButton _applyButton;
        [SerializeField]
        private UIButton _cancelButton;
        [Inject]
        private ILocalizationHandler _localization;
        [Inject]
        private ILevelEditorFacade _facade;
        [Inject]
        private IMenuFactoryCollection _factory;

        /// <summary>
        /// Set by Pad or Crop. Apply reads it together with _size, _x and _y.
        /// </summary>
        private Mode _mode = Mode.Pad;
        /// <summary>
        /// Holds the padding amount in Pad mode (-32 to 32), or the side length passed for both
        /// crop dimensions in Crop mode.
        /// </summary>
        private int _size;
        private int _x;
        private int _y;

        public Action OnClosed { get; set; }

        [Inject]
        private void Initialized(Fennelia.GameConfig.IGameConfig gameConfig)
        {
            _applyButton.OnClicked += Apply;
            _cancelButton.OnClicked += Close;
        }

        private void Apply()
        {
            switch (_mode)
            {
                case Mode.Pad:
                    ApplyPadding();
                    break;
                case Mode.Crop:
                    ApplyCrop();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        private void ApplyPadding()
        {
            // A size of 0, which is the slider's start value, closes the window without touching
            // or reloading the map.
            if (_size == 0)
            {
                Close();
                return;
            }
            SongsOfConquest.Common.Map.MapFormat map = _facade.Serialization.GetMap();
            map.Padding(_size);
            // Reloading with the current level type and internal flag makes the editor use the
            // changed map.
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
            Close();
        }

        private void ApplyCrop()
        {
            SongsOfConquest.Common.Map.MapFormat map = _facade.Serialization.GetMap();
            // Clamps to 16..255 so the byte casts below cannot wrap the size. For example, 300
            // becomes 255 and 10 becomes 16.
            _size = Math.Clamp(_size, 16, byte.MaxValue);
            // The same size is passed for both dimensions.
            map.Crop((byte)_x, (byte)_y, (byte)_size, (byte)_size);
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
            Close();
        }

        public bool ShowFromStart => false;
        public Fennelia.UI.Menu.WindowType Type => Fennelia.UI.Menu.WindowType.Primary;
        public bool IsOpen => Active;
        public void Open() { Active = true; FillParent(); }
        public void Close() { Active = false; OnClosed?.Invoke(); }

        private void CreateText(string key)
        {
            IUITextMesh text = _factory.CreateTextMesh(_container, _localization.GetText(key));
            text.FontType = FontType.Bold;
            text.HorizontalAlignment = HorizontalAlignment.Left;
        }

        private void CreateSlider(string key, int startValue, int minValue, int maxValue, Action<float> callback)
        {
            // The tooltip text is read from the same key with /Tooltip appended.
            IUISlider slider = _factory.CreateSlider(_container, _localization.GetText(key), _localization.GetText(key + "/Tooltip"), startValue, minValue, maxValue, callback);
            slider.UseWholeNumbers = true;
            slider.DrawAsPercent = false;
        }

        private void CreateNumberInput(string key, Action<int> callback)
        {
            // The field starts at 0, matching the reset of _x and _y in Crop.
            IUITextMeshInputField inputField = _factory.CreateTextMeshInputField(_container, _localization.GetText(key), _localization.GetText(key + "/Tooltip"), 0.ToString(), x =>
            {
                // Text that does not parse as an integer is ignored, leaving the last parsed value
                // in place.
                if (int.TryParse(x.InputFieldValue, out int value))
                {
                    callback.Invoke(value);
                }
            });
            inputField.SetContentType(InputFieldContentType.IntegerNumber);
        }

        public void Pad()
        {
            _mode = Mode.Pad;
            // Resets to 0, so applying without moving the slider changes nothing.
            _size = 0;

            _container.DestroyAllChildren();
            _factory.Clear();
            _titleText.Text = _localization.GetText("LevelEditor/Window/Pad");
            CreateText("LevelEditor/Window/Pad/Description");
            _factory.CreateDivider(_container);
            // The range is -32 to 32, and the float the slider reports is cast to int.
            CreateSlider("LevelEditor/Window/Pad/Size", 0, -32, 32, f => { _size = (int)f; });
        }

        public void Crop()
        {
            _mode = Mode.Crop;

            SongsOfConquest.Common.Map.MapFormat map = _facade.Serialization.GetMap();
            // The size starts at the map's x size, which is also the slider's maximum, so a crop
            // cannot make the map wider than it is.
            _size = map.Metadata.Size.x;
            _x = _y = 0;
            _container.DestroyAllChildren();
            _titleText.Text = _localization.GetText("LevelEditor/Window/Crop");
            CreateText("LevelEditor/Window/Crop/Description");
            _factory.CreateDivider(_container);
            CreateSlider("LevelEditor/Window/Crop/Size", map.Metadata.Size.x, 16, map.Metadata.Size.x, f => { _size = (int)f; });
            CreateNumberInput("LevelEditor/Window/Crop/X", i => _x = i);
            CreateNumberInput("LevelEditor/Window/Crop/Y", i => _y = i);
        }
    }
}
