namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A plain text label.
    /// </summary>
    public class UIText : UITransform
    {
        public string Text { get; set; } = string.Empty;
    }
}
