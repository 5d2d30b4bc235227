// Stand-in for UnityEngine's Collider: a physics shape (no physics runs).
namespace UnityEngine
{
    public class Collider : Component
    {
    }
}
