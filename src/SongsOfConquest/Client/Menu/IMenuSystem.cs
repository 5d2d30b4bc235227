namespace SongsOfConquest.Client.Menu
{
    using Fennelia.Utilities;
    using SongsOfConquest.Client.Menu.Loading;
    using SongsOfConquest.Client.Menu.Popup;
    using SongsOfConquest.Common.Localization;

    /// <summary>
    /// Popups, the pause menu, scene loading and quitting.
    /// </summary>
    public interface IMenuSystem
    {
        ISceneLoader SceneLoader { get; }

        ILocalizationHandler Localization { get; }

        /// <summary>Shows a message with one button; completes when it is pressed.</summary>
        Async<PopupResponse> ShowMessage(string header, string message, string okText);

        /// <summary>Asks a yes or no question; the response succeeds on yes.</summary>
        Async<PopupResponse> AskQuestion(string header, string message, string yesText, string noText);

        /// <summary>Asks for a text; the response succeeds on confirm and holds the text.</summary>
        Async<PopupResponse> AskForInput(string header, string message, string confirmText, string cancelText, string defaultValue);

        void ShowPause(bool show);

        void QuitApplication();
    }
}
