namespace SongsOfConquest.Common.Details
{
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;

    /// <summary>
    /// A localized text followed by the hotkey that does the same.
    /// </summary>
    public class PlayTextWithHotkeyDetails : IDetails
    {
        public string TextKey { get; set; }

        /// <summary>The hotkey text, appended as given.</summary>
        public string Hotkey { get; set; }

        public void Draw(IDetailsDrawer drawer, ILocalizationHandler loc)
        {
            drawer.AddText(loc.GetText(TextKey) + Hotkey, FontType.Paragraph, HorizontalAlignment.Left, VerticalAlignment.Middle, FontColor.Text);
        }
    }
}
