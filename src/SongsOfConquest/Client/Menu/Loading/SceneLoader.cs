namespace SongsOfConquest.Client.Menu.Loading
{
    using System;
    using UnityEngine;
    using UnityEngine.SceneManagement;
    using Zenject;

    /// <summary>
    /// Loads a scene by its <see cref="SceneType"/> name through the engine's scene manager. No
    /// loading screen is drawn. The adventure game session that Play starts is a stand-in: its
    /// bindings are installed into a child container that nothing runs.
    /// </summary>
    public class SceneLoader : ISceneLoader
    {
        private readonly DiContainer _container;

        public SceneLoader(DiContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// The bindings of the last started game session (stand-in: nothing runs them).
        /// </summary>
        public DiContainer LastSessionContainer { get; private set; }

        public void Load(SceneType sceneType, SceneLoaderOptions options = null)
        {
            SceneManager.LoadScene(sceneType.ToString());
        }

        public void Load(MainMenuSceneType mainMenuSceneType, SceneLoaderOptions options = null)
        {
            Load(SceneType.MainMenu, options);
        }

        public void StartAsyncOperation(Action<DiContainer> install, bool useLoadingScreen)
        {
            var container = _container.CreateSubContainer();
            install?.Invoke(container);
            LastSessionContainer = container;
            Debug.Log("Adventure game session started (stand-in: it does not run).");
        }
    }
}
