// Replacement for the maker's framework source of an atmosphere condition: a marker (nothing here reads the condition).
namespace Fennelia.AtmosphereNS
{
    public interface IAtmosphereConditionProvider
    {
    }
}
