/*
 * Drives the level editor's gizmo foldout: a master toggle for all gizmos, plus one toggle per
 * GizmoDrawType that exists only while the foldout is open. The gizmo button opens or closes the
 * foldout, and while it is open any primary or secondary screen click outside the button closes
 * it. The master toggle persists to client settings and sets the per-type toggles interactable or
 * not, while each per-type toggle writes its visibility through IGizmoSettingsManager.
 */
using System;
using System.Collections.Generic;
using Fennelia.GameConfig;
using QFSW.QC;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine.EventSystems;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class GizmoMenu : IInitializable, IDisposable
	{
		[Serializable]
		public class Settings
		{
			public UIButton GizmoButton;
			public UITransform GizmoFoldoutTransform;
			public UIToggle GizmoTogglePrefab;
		}
		
		private readonly Settings _settings;
		private readonly IClientSettings _clientSettings;
		private readonly ILocalizationHandler _localizationHandler;
		private readonly Client.InputManagement.IInputManager _inputManager;
		private readonly IGizmoSettingsManager _gizmoSettingsManager;
		private bool _isOpen;
		private readonly List<UIToggle> _activeToggles = new List<UIToggle>();
		private UIToggle _mainToggle;
		private GizmoDrawType[] _allGizmoTypes;

		public GizmoMenu(Settings settings, IClientSettings clientSettings, ILocalizationHandler localizationHandler,
			Client.InputManagement.IInputManager inputManager, IGizmoSettingsManager gizmoSettingsManager)
		{
			_settings = settings;
			_clientSettings = clientSettings;
			_localizationHandler = localizationHandler;
			_inputManager = inputManager;
			_gizmoSettingsManager = gizmoSettingsManager;
		}

		public void Initialize()
		{
			// Cached once; SpawnAll makes one toggle per value, in this order.
			_allGizmoTypes = (GizmoDrawType[])Enum.GetValues(typeof(GizmoDrawType));
			
			_settings.GizmoButton.OnClicked += HandleGizmoButtonClicked;

			// The master toggle lives as long as the menu and is placed first, so per-type toggles
			// appended later follow it.
			_mainToggle = UnityEngine.Object.Instantiate(_settings.GizmoTogglePrefab, _settings.GizmoFoldoutTransform.transform);
			_mainToggle.MakeFirstSibling();
			_mainToggle.ForceInitialize();
			_mainToggle.ToggleValue = _clientSettings.LevelEditorShowGizmos;
			_mainToggle.Text = _localizationHandler.GetText("LevelEditor/GizmoMenu/AllGizmos");
			_mainToggle.OnToggleValueChanged += () =>
			{
				_clientSettings.LevelEditorShowGizmos = _mainToggle.ToggleValue;
				foreach (var toggle in _activeToggles)
				{
					if (toggle.Interactable != _clientSettings.LevelEditorShowGizmos)
					{
						toggle.Interactable = _clientSettings.LevelEditorShowGizmos;
					}
				}
			};
		}

		public void Dispose()
		{
			// Assigning null removes every handler, including the lambda added in Initialize,
			// which -= could not remove.
			_mainToggle.OnToggleValueChanged = null;
			_settings.GizmoButton.OnClicked -= HandleGizmoButtonClicked;
			Close();
		}
		
		private void Open()
		{
			if (_isOpen)
			{
				return;
			}
			_isOpen = true;
			SpawnAll();
			_settings.GizmoFoldoutTransform.Active = true;
			// Subscribed only while open, so a closed foldout ignores screen clicks.
			_inputManager.Screen.Primary.OnClick += HandleClick;
			_inputManager.Screen.Secondary.OnClick += HandleClick;
		}

		private void Close()
		{
			if (!_isOpen)
			{
				return;
			}
			_isOpen = false;
			DespawnAll();
			_settings.GizmoFoldoutTransform.Active = false;
			_inputManager.Screen.Primary.OnClick -= HandleClick;
			_inputManager.Screen.Secondary.OnClick -= HandleClick;
		}
		
		private void HandleGizmoButtonClicked()
		{
			if (_isOpen)
			{
				Close();
				return;
			}
			Open();
		}

		private void HandleClick()
		{
			var results = new List<RaycastResult>();
			EventSystem.current.RaycastAll(new PointerEventData(EventSystem.current)
			{
				position = _inputManager.Screen.Primary.Position
			}, results);
			// A click that lands on the gizmo button is left to HandleGizmoButtonClicked, which
			// does the toggling.
			foreach (var result in results)
			{
				if (result.gameObject.transform.IsChildOf(_settings.GizmoButton.MonoTransform))
				{
					return;
				}
			}
			Close();
		}
		
		private void SpawnAll()
		{
			for (var i = 0; i < _allGizmoTypes.Length; i++)
			{
				// Copied into a per-iteration local so each handler writes its own type.
				var gizmoType = _allGizmoTypes[i];
				var toggle = UnityEngine.Object.Instantiate(_settings.GizmoTogglePrefab, _settings.GizmoFoldoutTransform.transform);
				toggle.MakeLastSibling();
				toggle.ForceInitialize();
				toggle.ToggleValue = _gizmoSettingsManager.IsVisible(gizmoType);
				toggle.Text = _localizationHandler.GetText($"LevelEditor/GizmoMenu/Type/{gizmoType}");
				toggle.OnToggleValueChanged += () =>
				{
					_gizmoSettingsManager.SetVisible(gizmoType, toggle.ToggleValue);
				};
				_activeToggles.Add(toggle);
			}
		}
		
		private void DespawnAll()
		{
			foreach (var toggle in _activeToggles)
			{
				// Handlers are cleared before destroying because Unity's Destroy is deferred; the
				// list is then emptied so the next Open starts fresh.
				toggle.OnToggleValueChanged = null;
				UnityEngine.Object.Destroy(toggle.gameObject);
			}
			_activeToggles.Clear();
		}
	}
}
