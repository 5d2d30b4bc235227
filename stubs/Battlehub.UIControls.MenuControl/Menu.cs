// Stand-in for Battlehub's menu control Menu: takes its items; draws nothing, so nothing here runs them.
namespace Battlehub.UIControls.MenuControl
{
    using UnityEngine;

    public class Menu : MonoBehaviour
    {
        public void SetMenuItems(MenuItemInfo[] menuItems, bool databind = true)
        {
        }
    }
}
