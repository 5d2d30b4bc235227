// Stand-in for DynamicPanels' PanelNotificationCenter: the panel events (nothing here closes a tab by a click, so nothing raises them).
namespace DynamicPanels
{
    public static class PanelNotificationCenter
    {
        public delegate void TabDelegate(PanelTab tab);

        public static event TabDelegate OnTabClosed;
    }
}
