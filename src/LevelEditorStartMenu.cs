/*
 * Start menu of the level editor, offering a new battle map, a new adventure map, or a return to
 * the main menu. Initialize wires the three buttons and the exit-menu input, then shows the menu.
 * Both map buttons switch the shared level editor context and then load the map editor scene
 * without a loading screen. Back and the exit input load the main menu instead. Dispose removes
 * the button handlers and unregisters this object from input.
 */
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Loading;
using SongsOfConquest.Client.UI;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorStartMenu : IInitializable, System.IDisposable, ILevelEditorStartMenu
	{
		/// <summary>
		/// Serializable so that LevelEditorStartMenuInstaller can fill it from the inspector and
		/// inject it into this menu.
		/// </summary>
		[System.Serializable]
		public class Settings
		{
			public UITransform MenuTransform;
			public UIButton CreateBattleMapButton;
			public UIButton CreateAdventureMapButton;
			public UIButton BackButton;
		}

		private Settings _settings;
		private ILevelEditorContext _levelEditorContext;
		private ISceneLoader _sceneLoader;
		private Client.Settings.IClientSettings _clientSettings;
		private readonly Client.InputManagement.IInputManager _inputManager;

		public LevelEditorStartMenu(Settings settings, ILevelEditorContext levelEditorContext, ISceneLoader sceneLoader, Client.Settings.IClientSettings clientSettings, Client.InputManagement.IInputManager inputManager)
		{
			_settings = settings;
			_levelEditorContext = levelEditorContext;
			_sceneLoader = sceneLoader;
			_clientSettings = clientSettings;
			_inputManager = inputManager;
		}

		public void Initialize()
		{
			_settings.CreateAdventureMapButton.OnClicked += HandleCreateAdventureMap;
			_settings.CreateBattleMapButton.OnClicked += HandleCreateBattleMap;
			// The exit-menu input goes to Cancel, which loads the main menu just as the Back
			// button does. Dispose calls Unregister(this) for this registration.
			_inputManager.AddInputCallback(Client.InputManagement.InputActions.UI.ExitMenu, Cancel);
			_settings.BackButton.OnClicked += HandleBackClicked;

			Show();

			// Inside the Unity editor the menu simply stays open. In builds using the Debug50 or
			// Debug75 content profile, it skips straight into a new adventure map.
			if (Application.isEditor)
				return;

			if (_clientSettings.Debug.ContentProfile == Client.Settings.ContentProfileType.Debug50 || _clientSettings.Debug.ContentProfile == Client.Settings.ContentProfileType.Debug75)
			{
				SwitchContextAndLoadScene(ContextIdentifier.Adventure);
			}
		}

		public void Dispose()
		{
			_settings.CreateAdventureMapButton.OnClicked -= HandleCreateAdventureMap;
			_settings.CreateBattleMapButton.OnClicked -= HandleCreateBattleMap;
			_settings.BackButton.OnClicked -= HandleBackClicked;
			_inputManager.Unregister(this);
		}

		private void HandleBackClicked()
		{
			_sceneLoader.Load(SceneType.MainMenu, new SceneLoaderOptions() { UseLoadingScreen = false });
		}

		private void HandleCreateBattleMap()
		{
			SwitchContextAndLoadScene(ContextIdentifier.Battle);
		}

		private void HandleCreateAdventureMap()
		{
			SwitchContextAndLoadScene(ContextIdentifier.Adventure);
		}

		private void SwitchContextAndLoadScene(ContextIdentifier newContext)
		{
			// The context is switched before the scene load is requested, so the chosen context is
			// already set when loading begins.
			_levelEditorContext.SwitchContext(newContext);
			_sceneLoader.Load(SceneType.MapEditor, new SceneLoaderOptions() { UseLoadingScreen = false });
		}

		public void Show()
		{
			_settings.MenuTransform.Active = true;
		}

		public void Hide()
		{
			_settings.MenuTransform.Active = false;
		}

		private void Cancel()
		{
			_sceneLoader.Load(SceneType.MainMenu, SceneLoaderOptions.NoLoadingScreen);
		}
	}
}
