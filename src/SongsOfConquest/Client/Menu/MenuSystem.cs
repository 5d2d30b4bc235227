namespace SongsOfConquest.Client.Menu
{
    using System.Collections.Generic;
    using Fennelia.Utilities;
    using SongsOfConquest.Client.InputManagement;
    using SongsOfConquest.Client.Menu.Loading;
    using SongsOfConquest.Client.Menu.Popup;
    using SongsOfConquest.Common.Localization;
    using UnityEngine;

    /// <summary>
    /// Shows popups as <see cref="PopupWindow"/> objects (their text is also written to the log).
    /// While a popup is open, Confirm presses its first button and ExitMenu its cancel button. The pause
    /// menu offers resume (also ExitMenu), the main menu and quitting.
    /// </summary>
    public class MenuSystem : IMenuSystem
    {
        private readonly IInputManager _inputManager;
        private readonly List<PopupWindow> _open = new List<PopupWindow>();
        private PopupWindow _pause;

        public MenuSystem(ISceneLoader sceneLoader, ILocalizationHandler localization, IInputManager inputManager)
        {
            SceneLoader = sceneLoader;
            Localization = localization;
            _inputManager = inputManager;
        }

        public ISceneLoader SceneLoader { get; }

        public ILocalizationHandler Localization { get; }

        public Async<PopupResponse> ShowMessage(string header, string message, string okText)
        {
            return Show(header, message, null, 0, okText);
        }

        public Async<PopupResponse> AskQuestion(string header, string message, string yesText, string noText)
        {
            return Show(header, message, null, 1, yesText, noText);
        }

        public Async<PopupResponse> AskForInput(string header, string message, string confirmText, string cancelText, string defaultValue)
        {
            return Show(header, message, defaultValue ?? string.Empty, 1, confirmText, cancelText);
        }

        public void ShowPause(bool show)
        {
            if (!show)
            {
                _pause?.Answer(0);
                return;
            }

            if (_pause != null)
            {
                return;
            }

            Show(Localization.GetText("Common/Pause"), string.Empty, null, 0,
                Localization.GetText("Common/Resume"),
                Localization.GetText("Common/MainMenu"),
                Localization.GetText("Common/QuitToDesktop"))
                .Wait(response =>
                {
                    _pause = null;
                    if (response.Message == "1")
                    {
                        SceneLoader.Load(SceneType.MainMenu, SceneLoaderOptions.NoLoadingScreen);
                    }
                    else if (response.Message == "2")
                    {
                        QuitApplication();
                    }
                });
            _pause = _open[_open.Count - 1];
        }

        public void QuitApplication()
        {
            Application.Quit();
        }

        /// <summary>
        /// Opens a popup. The response succeeds for the first button; for a popup with an input
        /// field its message is the typed text, else the index of the pressed button.
        /// </summary>
        private Async<PopupResponse> Show(string header, string message, string inputValue, int cancelIndex, params string[] buttons)
        {
            var async = new Async<PopupResponse>();
            PopupWindow popup = null;
            popup = PopupWindow.Create(header, message, inputValue, buttons, cancelIndex, (index, text) =>
            {
                _open.Remove(popup);
                _inputManager.Unregister(popup);
                async.Complete(new PopupResponse(index == 0, inputValue != null ? text : index.ToString()));
            });
            _open.Add(popup);
            Debug.Log($"[Popup] {header}: {message} [{string.Join("] [", buttons)}]");

            _inputManager.AddInputCallback(InputLevel.Dialog,
                new BasicCallback(InputActions.UI.Confirm, popup.Confirm),
                new BasicCallback(InputActions.UI.ExitMenu, popup.Cancel));
            return async;
        }
    }
}
