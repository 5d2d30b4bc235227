namespace SongsOfConquest.Client.Menu.Loading
{
    /// <summary>
    /// The page of the main menu to open when loading it.
    /// </summary>
    public enum MainMenuSceneType
    {
        StartScreen,
    }
}
