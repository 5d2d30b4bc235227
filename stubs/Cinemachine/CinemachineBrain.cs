// Stand-in for Cinemachine's CinemachineBrain: sits on the camera's object and names the camera it drives; moves nothing.
namespace Cinemachine
{
    using UnityEngine;

    public class CinemachineBrain : MonoBehaviour
    {
        /// <summary>The camera on the brain's object.</summary>
        public Camera OutputCamera => GetComponent<Camera>();
    }
}
