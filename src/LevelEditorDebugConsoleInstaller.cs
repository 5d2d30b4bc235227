/*
 * Spawns the level editor debug console prefab once the container starts.
 */
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorDebugConsoleInstaller : IInitializable
    {
        private GameObject _prefab;
        private DiContainer _container;

        public LevelEditorDebugConsoleInstaller(GameObject prefab, DiContainer container)
        {
            _prefab = prefab;
            _container = container;
        }
        
        public void Initialize()
        {
            // Instantiating through the container injects dependencies into the prefab's
            // components.
            _container.InstantiatePrefab(_prefab);
        }
    }
}
