// The start's console commands: the user's mouse on a user interface that draws nothing.
using System.Linq;
using QFSW.QC;
using SongsOfConquest.Client.UI;
using UnityEngine;

namespace LevelEditorStart
{
    public static class HostCommands
    {
        [Command("click")]
        [CommandDescription("Clicks the active button with that name, as the mouse would.")]
        public static string Click(string name)
        {
            UIButton[] buttons = Object.FindObjectsOfType<UIButton>();
            UIButton button = buttons.FirstOrDefault(x => x.name == name);
            if (button == null)
            {
                return $"No active button named '{name}'. Active buttons: {string.Join(", ", buttons.Select(x => x.name).Distinct())}";
            }
            button.Click();
            return $"Clicked {name}";
        }
    }
}
