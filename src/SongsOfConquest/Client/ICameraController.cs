namespace SongsOfConquest.Client
{
    using UnityEngine;

    /// <summary>
    /// Moves the camera over the map.
    /// </summary>
    public interface ICameraController
    {
        /// <summary>Centres the view on a world position.</summary>
        void MoveToPosition(Vector3 position);
    }
}
