// Stand-in for Battlehub's menu control Menu: holds its items; draws nothing (an item runs by invoking its Action).
namespace Battlehub.UIControls.MenuControl
{
    using UnityEngine;

    public class Menu : MonoBehaviour
    {
        [SerializeField]
        private MenuItemInfo[] _items = new MenuItemInfo[0];

        public MenuItemInfo[] Items
        {
            get { return _items; }
            set { SetMenuItems(value, true); }
        }

        public void SetMenuItems(MenuItemInfo[] menuItems, bool databind = true)
        {
            _items = menuItems ?? new MenuItemInfo[0];
        }
    }
}
