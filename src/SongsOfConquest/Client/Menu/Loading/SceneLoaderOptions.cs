namespace SongsOfConquest.Client.Menu.Loading
{
    /// <summary>
    /// How a scene is loaded.
    /// </summary>
    public class SceneLoaderOptions
    {
        public static SceneLoaderOptions NoLoadingScreen => new SceneLoaderOptions { UseLoadingScreen = false };

        public bool UseLoadingScreen { get; set; } = true;
    }
}
