/*
 * Shows the level editor's current context as localized text and offers a button that loads the
 * context scene. Zenject calls Initialize, which sets visibility, subscribes the click handler and
 * fills the label. It later calls Dispose, which removes the same handler, so the two must stay
 * paired. A click loads SceneType.LevelEditorContextScene behind a loading screen.
 */
using Fennelia.Utilities;
using SongsOfConquest.Client.Menu.Loading;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using System;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
	public class LevelEditorContextSwitcher : IInitializable, IDisposable
	{
		[Serializable]
		public class Settings
		{
			public UITextMesh Text;
			public UIButton SwitchContextButton;
		}

		private Settings _settings;
		private ISceneLoader _sceneLoader;
		private ILevelEditorContext _context;
		private ILocalizationHandler _localizationHandler;
		private IClientSettings _clientSettings;

		public LevelEditorContextSwitcher(Settings settings, ISceneLoader sceneLoader, ILevelEditorContext context, ILocalizationHandler localizationHandler, IClientSettings clientSettings)
		{
			_settings = settings;
			_sceneLoader = sceneLoader;
			_context = context;
			_localizationHandler = localizationHandler;
			_clientSettings = clientSettings;
		}

		public void Initialize()
		{
			// The button and the label share one condition: both are hidden when the debug content
			// profile is _50 or _75 and shown for every other profile.
			_settings.SwitchContextButton.Active = _clientSettings.Debug.ContentProfile != ContentProfileType._50 && _clientSettings.Debug.ContentProfile != ContentProfileType._75;
			_settings.Text.Active = _clientSettings.Debug.ContentProfile != ContentProfileType._50 && _clientSettings.Debug.ContentProfile != ContentProfileType._75;

			// The handler is subscribed even when the button is hidden, and Dispose removes it
			// again.
			_settings.SwitchContextButton.OnClicked += HandleContextButtonClicked;

			// The localization key is a fixed prefix plus the enum name of CurrentContext, so
			// every context value needs a matching localization entry.
			string contextText = _localizationHandler.GetText("LevelEditor/ContextSwitcher/Context" + _context.CurrentContext.ToString());
			_settings.Text.Text = contextText;
		}

		public void Dispose()
		{
			_settings.SwitchContextButton.OnClicked -= HandleContextButtonClicked;
		}

		private void HandleContextButtonClicked()
		{
			_sceneLoader.Load(SceneType.LevelEditorContextScene, new SceneLoaderOptions { UseLoadingScreen = true });
		}
	}
}
