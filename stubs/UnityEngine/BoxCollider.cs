// Stand-in for UnityEngine's BoxCollider: holds its size (no physics runs).
namespace UnityEngine
{
    public sealed class BoxCollider : Collider
    {
        public Vector3 size { get; set; } = Vector3.one;
    }
}
