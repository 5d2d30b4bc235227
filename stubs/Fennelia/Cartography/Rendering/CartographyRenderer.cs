// Stand-in for the maker's framework terrain renderer: draws nothing, keeps its debug switch.
namespace Fennelia.Cartography.Rendering
{
    public static class CartographyRenderer
    {
        /// <summary>Debug switch for camera-facing terrain sprites; nothing is drawn here.</summary>
        public static bool TurnOffAllBillboarding { get; set; }
    }
}
