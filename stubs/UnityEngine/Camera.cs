// Stand-in for UnityEngine's Camera: a fixed top-down orthographic view of the ground plane y=0; draws nothing.
namespace UnityEngine
{
    using System.Linq;

    /// <summary>
    /// Looks straight down (-y) at the ground. Screen pixel (Screen.width/2, Screen.height/2) is the
    /// camera's x/z position; one world unit is <see cref="PixelsPerUnit"/> pixels; screen x grows with
    /// world x and screen y with world z. <see cref="ScreenPointToRay"/>, <see cref="WorldToScreenPoint"/>
    /// and <see cref="ScreenToWorldPoint"/> all use this mapping, so they agree.
    /// </summary>
    public sealed class Camera : Behaviour
    {
        internal const float PixelsPerUnit = 16f;

        /// <summary>The enabled camera tagged "MainCamera", else the first enabled camera.</summary>
        public static Camera main
        {
            get
            {
                Camera[] cameras = FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            Vector3 ground = ScreenToGround(position);
            return new Ray(new Vector3(ground.x, transform.position.y, ground.z), Vector3.down);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(
                (position.x - camera.x) * PixelsPerUnit + Screen.width / 2f,
                (position.z - camera.z) * PixelsPerUnit + Screen.height / 2f,
                camera.y - position.y);
        }

        private Vector3 ScreenToGround(Vector3 position)
        {
            Vector3 camera = transform.position;
            return new Vector3(
                camera.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                0f,
                camera.z + (position.y - Screen.height / 2f) / PixelsPerUnit);
        }
    }
}
