namespace SongsOfConquest.Client.Menu
{
    using SongsOfConquest.Client.UI;

    /// <summary>
    /// The bar of drop-down menus at the top of the screen.
    /// </summary>
    public class MenuBar : UITransform
    {
        /// <summary>Adds a menu titled <paramref name="title"/> at the end of the bar.</summary>
        public MenuBarEntry CreateEntry(string title)
        {
            var entry = UIElementBuilder.Create<MenuBarEntry>("Menu: " + title, this);
            entry.Build(title);
            return entry;
        }

        public void DestroyEntry(MenuBarEntry entry)
        {
            if (entry != null)
            {
                entry.Destroy();
            }
        }
    }
}
