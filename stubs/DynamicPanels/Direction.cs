// Stand-in for DynamicPanels' Direction: the side a panel docks or resizes towards.
namespace DynamicPanels
{
    public enum Direction
    {
        Left = 0,
        Right = 2,
        Bottom = 3,
    }
}
