namespace SongsOfConquest.Common.Details
{
    using SongsOfConquest.Client.UI;

    /// <summary>
    /// Receives the lines of an <see cref="IDetails"/>.
    /// </summary>
    public interface IDetailsDrawer
    {
        void AddText(string text, FontType fontType, HorizontalAlignment horizontalAlignment, VerticalAlignment verticalAlignment, FontColor fontColor);
    }
}
