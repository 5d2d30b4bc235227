namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// The text styles of the interface.
    /// </summary>
    public enum FontType
    {
        Standard32,
        Paragraph,
        Header,
        Header1,
        SubTitle,
        SubSubTitle,
        Bold,
        TextBold20,
    }
}
