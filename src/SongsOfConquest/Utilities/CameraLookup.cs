namespace SongsOfConquest.Utilities
{
    using System;
    using Cinemachine;
    using UnityEngine;
    using Zenject;

    /// <summary>
    /// Looks up the scene's <see cref="CinemachineBrain"/> and reports a new one (after a scene
    /// load) through <see cref="OnBrainSet"/>, checked once a frame.
    /// </summary>
    public class CameraLookup : ICameraLookup, ITickable
    {
        private CinemachineBrain _brain;
        private CinemachineBrain _reported;

        public Action OnBrainSet { get; set; }

        public CinemachineBrain GetBrain()
        {
            if (_brain == null)
            {
                _brain = UnityEngine.Object.FindObjectOfType<CinemachineBrain>();
            }

            return _brain;
        }

        public Camera GetBrainCamera()
        {
            var brain = GetBrain();
            var camera = brain != null ? brain.OutputCamera : null;
            return camera != null ? camera : Camera.main;
        }

        public void Tick()
        {
            var brain = GetBrain();
            if (brain != null && !ReferenceEquals(brain, _reported))
            {
                _reported = brain;
                OnBrainSet?.Invoke();
            }
        }
    }
}
