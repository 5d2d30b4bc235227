/*
 * A text label element exposing its text, font, colour, alignment, word wrapping, and whether it
 * takes raycasts.
 */
namespace SongsOfConquest.Client.UI
{
    public interface IUITextMesh : IUITransform
    {
        string Text { get; set; }

        FontType FontType { get; set; }

        FontColor FontColor { get; set; }

        HorizontalAlignment HorizontalAlignment { get; set; }

        VerticalAlignment VerticalAlignment { get; set; }

        bool WordWrapping { get; set; }

        bool RaycastTarget { get; set; }
    }
}
