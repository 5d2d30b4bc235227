namespace SongsOfConquest.Utilities
{
    using System;
    using Cinemachine;
    using UnityEngine;

    /// <summary>
    /// Finds the camera brain that renders the scene.
    /// </summary>
    public interface ICameraLookup
    {
        /// <summary>Called when a new brain is found.</summary>
        Action OnBrainSet { get; set; }

        /// <summary>The scene's brain; null while there is none.</summary>
        CinemachineBrain GetBrain();

        /// <summary>The camera of the brain, or the main camera without a brain.</summary>
        Camera GetBrainCamera();
    }
}
