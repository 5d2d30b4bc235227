// Replacement for the maker's framework source of an atmosphere condition.
namespace Fennelia.AtmosphereNS
{
    public interface IAtmosphereConditionProvider
    {
        AtmosphereCondition Condition { get; set; }
    }
}
