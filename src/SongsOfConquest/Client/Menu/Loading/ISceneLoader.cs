namespace SongsOfConquest.Client.Menu.Loading
{
    using System;
    using Zenject;

    /// <summary>
    /// Loads the game's scenes.
    /// </summary>
    public interface ISceneLoader
    {
        void Load(SceneType sceneType, SceneLoaderOptions options = null);

        void Load(MainMenuSceneType mainMenuSceneType, SceneLoaderOptions options = null);

        /// <summary>
        /// Starts a game session whose bindings <paramref name="install"/> adds to a new container.
        /// </summary>
        void StartAsyncOperation(Action<DiContainer> install, bool useLoadingScreen);
    }
}
