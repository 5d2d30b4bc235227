// Stand-in for Battlehub's MenuItemInfo: one menu entry with its command and its action and validation events.
namespace Battlehub.UIControls.MenuControl
{
    using System;
    using UnityEngine;

    [Serializable]
    public class MenuItemInfo
    {
        public string Path;
        public string Text;
        public Sprite Icon;
        public string Command;
        public MenuItemEvent Action;
        public MenuItemValidationEvent Validate;
    }
}
