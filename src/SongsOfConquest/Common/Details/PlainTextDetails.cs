/*
 * Draws an optional title and body through a details drawer: the title in the header font, and the
 * body in the paragraph font with the text colour.
 */
namespace SongsOfConquest.Common.Details
{
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;

    /// <summary>
    /// A title and a text, each given as text or as a localization key.
    /// </summary>
    public class PlainTextDetails : IDetails
    {
        public string Title { get; set; }

        public string TitleKey { get; set; }

        public string Text { get; set; }

        public string TextKey { get; set; }

        public virtual void Draw(IDetailsDrawer drawer, ILocalizationHandler loc)
        {
            // A non-empty key wins over the plain value. Any part that ends up null or empty is
            // skipped, so when neither is set nothing is drawn.
            var title = !string.IsNullOrEmpty(TitleKey) ? loc.GetText(TitleKey) : Title;
            if (!string.IsNullOrEmpty(title))
            {
                drawer.AddText(title, FontType.Header, HorizontalAlignment.Left, VerticalAlignment.Middle, FontColor.Default);
            }

            var text = !string.IsNullOrEmpty(TextKey) ? loc.GetText(TextKey) : Text;
            if (!string.IsNullOrEmpty(text))
            {
                drawer.AddText(text, FontType.Paragraph, HorizontalAlignment.Left, VerticalAlignment.Middle, FontColor.Text);
            }
        }
    }
}
