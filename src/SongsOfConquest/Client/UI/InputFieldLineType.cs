namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// How an input field handles line breaks.
    /// </summary>
    public enum InputFieldLineType
    {
        SingleLine,
        MultiLineSubmit,
    }
}
