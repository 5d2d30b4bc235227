// Stand-in for Battlehub's MenuItemEvent: the event an item fires with its command when chosen.
namespace Battlehub.UIControls.MenuControl
{
    using System;
    using UnityEngine.Events;

    [Serializable]
    public class MenuItemEvent : UnityEvent<string>
    {
    }
}
