// Replacement for the maker's framework atmosphere zone: marks an object the atmosphere system keeps (nothing here reads its zone).
namespace Fennelia.AtmosphereNS
{
    public interface IAtmosphereNode
    {
    }
}
