// Replacement for the maker's framework terrain types: values of the map's type layer, indices into the tileTypes of Data/Cartography.json.
namespace Fennelia.Cartography
{
    public enum TerrainTypes : byte
    {
        /// <summary>Shore ground, the type under the sea of a generated island.</summary>
        Coastal = 6
    }
}
