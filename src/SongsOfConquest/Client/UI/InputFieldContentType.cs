namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// What an input field accepts.
    /// </summary>
    public enum InputFieldContentType
    {
        Standard,
        IntegerNumber,
        DecimalNumber,
    }
}
