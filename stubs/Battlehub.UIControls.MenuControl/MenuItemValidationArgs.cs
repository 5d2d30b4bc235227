// Stand-in for Battlehub's MenuItemValidationArgs: a validation request for one item's command.
namespace Battlehub.UIControls.MenuControl
{
    public class MenuItemValidationArgs
    {
        public string Command { get; }

        public bool IsValid { get; set; }
    }
}
