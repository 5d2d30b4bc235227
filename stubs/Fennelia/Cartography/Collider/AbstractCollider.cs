// Stand-in for the maker's framework terrain collider base; the callers only name it in a using alias.
namespace Fennelia.Cartography.Collider
{
    public abstract class AbstractCollider
    {
    }
}
