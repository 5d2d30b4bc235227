// Stand-in for the game's per-object raycast target: objects have no colliders here, so there is nothing to collect.
namespace SongsOfConquest.Client.View
{
    using UnityEngine;

    /// <summary>
    /// Makes an object hittable by the object raycaster through the colliders of its children.
    /// </summary>
    public class ObjectRaycasterBehavior : MonoBehaviour
    {
        /// <summary>
        /// Collects the colliders of the children again after the object's art changed.
        /// </summary>
        public void Refresh()
        {
        }
    }
}
