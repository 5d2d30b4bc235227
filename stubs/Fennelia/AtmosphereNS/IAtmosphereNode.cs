// Replacement for the maker's framework atmosphere zone: a circle in the world with its condition.
using Unity.Mathematics;

namespace Fennelia.AtmosphereNS
{
    public interface IAtmosphereNode
    {
        AtmosphereCondition Condition { get; set; }
        float3 Position { get; }
        float Radius { get; }
        float BlendDistance { get; }
    }
}
