// Replacement for the maker's framework brush entry: the editor flag of one brush.
namespace Fennelia.Cartography
{
    public class CartographyBrush
    {
        /// <summary>Hidden brushes are offered only with the experimental content profile.</summary>
        public bool hidden;
    }
}
