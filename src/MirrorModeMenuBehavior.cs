/*
 * Mirror mode picker. The constructor pairs each of the eleven mirror modes with its button,
 * sprite and localization key, and hooks every button to SetMode. One frame later it selects the
 * entry matching the mode that IMirrorMode currently holds. SetMode moves the selection highlight
 * onto the chosen button and stores the mode. When a pop-up mirror button is configured, SetMode
 * also closes it and copies the chosen icon and label onto it. Dispose clears every button's click
 * handler and empties the list.
 */
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client.UI;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	public class MirrorModeMenuBehavior : System.IDisposable
	{
		[System.Serializable]
		public class Settings
		{
			public UITransform ButtonSelection;
			public UIButton ModeButtonOff;
			public UIButton ModeButtonX;
			public UIButton ModeButtonY;
			public UIButton ModeButtonCorners;
			public UIButton ModeButtonCircular2;
			public UIButton ModeButtonCircular3;
			public UIButton ModeButtonCircular4;
			public UIButton ModeButtonCircular5;
			public UIButton ModeButtonCircular6;
			public UIButton ModeButtonCircular7;
			public UIButton ModeButtonCircular8;

			public MapEditorMirrorButtonHandler MirrorButton;
		}

		/// <summary>
		/// Holds one mode together with the button that selects it, plus the sprite and
		/// localization key that SetMode puts on the pop-up mirror button.
		/// </summary>
		private struct ButtonContainer
		{
			public MirrorMode mode;
			public UIButton button;
			public Sprite sprite;
			public string locKey;

			public ButtonContainer(MirrorMode mode, UIButton button, Sprite sprite, string locKey)
			{
				this.mode = mode;
				this.button = button;
				this.sprite = sprite;
				this.locKey = locKey;
			}
		}

		private readonly Settings _settings;
		private readonly IMirrorMode _mirrorMode;

		private List<ButtonContainer> _buttonContainers = new List<ButtonContainer>();

		public MirrorModeMenuBehavior(Settings settings, IMirrorMode mirrorMode, Fennelia.Utilities.IAsyncTaskProcessor taskProcessor)
		{
			_settings = settings;
			_mirrorMode = mirrorMode;

			// Each sprite reference is read from its button once, here in the constructor.
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Off, _settings.ModeButtonOff, _settings.ModeButtonOff.Sprite, "LevelEditor/MirrorMode/MirrorOff"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.X, _settings.ModeButtonX, _settings.ModeButtonX.Sprite, "LevelEditor/MirrorMode/MirrorHorisontal"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Y, _settings.ModeButtonY, _settings.ModeButtonY.Sprite, "LevelEditor/MirrorMode/MirrorVertical"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Corners, _settings.ModeButtonCorners, _settings.ModeButtonCorners.Sprite, "LevelEditor/MirrorMode/MirrorCorners"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular2, _settings.ModeButtonCircular2, _settings.ModeButtonCircular2.Sprite, "LevelEditor/MirrorMode/MirrorCircular2"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular3, _settings.ModeButtonCircular3, _settings.ModeButtonCircular3.Sprite, "LevelEditor/MirrorMode/MirrorCircular3"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular4, _settings.ModeButtonCircular4, _settings.ModeButtonCircular4.Sprite, "LevelEditor/MirrorMode/MirrorCircular4"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular5, _settings.ModeButtonCircular5, _settings.ModeButtonCircular5.Sprite, "LevelEditor/MirrorMode/MirrorCircular5"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular6, _settings.ModeButtonCircular6, _settings.ModeButtonCircular6.Sprite, "LevelEditor/MirrorMode/MirrorCircular6"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular7, _settings.ModeButtonCircular7, _settings.ModeButtonCircular7.Sprite, "LevelEditor/MirrorMode/MirrorCircular7"));
			_buttonContainers.Add(new ButtonContainer(MirrorMode.Circular8, _settings.ModeButtonCircular8, _settings.ModeButtonCircular8.Sprite, "LevelEditor/MirrorMode/MirrorCircular8"));

			foreach (var container in _buttonContainers)
			{
				// The lambda captures the foreach variable. C# gives each iteration its own copy,
				// so every button calls SetMode with its own container.
				container.button.OnClicked += () =>
				{
					SetMode(container);
				};
			}

			// This runs one frame after construction. Single throws if no entry, or more than one,
			// matches the current mode, so every mode IMirrorMode can return needs exactly one
			// entry above.
			taskProcessor.WaitForNextFrame(1).Wait(() =>
			{
				SetMode(_buttonContainers.Single(x => x.mode == _mirrorMode.Get()));
			});
		}

		public void Dispose()
		{
			foreach (var b in _buttonContainers)
			{
				// Assigning null drops every handler on the button, not only the lambda added in
				// the constructor.
				b.button.OnClicked = null;
			}

			_buttonContainers.Clear();
		}

		private void SetMode(ButtonContainer container)
		{
			// The highlight is moved to the chosen button and activated on every call, including
			// the deferred initial selection.
			_settings.ButtonSelection.Position = container.button.Position;
			_settings.ButtonSelection.Active = true;
			_mirrorMode.Set(container.mode);

			//Close menu if used from pop-menu
			if (_settings.MirrorButton != null)
			{
				_settings.MirrorButton.HandleClose();
				_settings.MirrorButton.SetIcon(container.sprite, container.locKey);
			}
		}
	}
}
