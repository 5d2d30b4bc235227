// Stand-in for Battlehub's MenuItemValidationEvent: the event that asks whether an item is enabled.
namespace Battlehub.UIControls.MenuControl
{
    using System;
    using UnityEngine.Events;

    [Serializable]
    public class MenuItemValidationEvent : UnityEvent<MenuItemValidationArgs>
    {
    }
}
