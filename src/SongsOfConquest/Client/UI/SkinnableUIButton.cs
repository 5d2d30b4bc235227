namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A button whose look (its skin) can be swapped; skins are not drawn.
    /// </summary>
    public class SkinnableUIButton : UIButton
    {
        /// <summary>
        /// The text component of the label, when the button has one; null otherwise.
        /// </summary>
        public TMPro.TMP_Text TextMesh { get; set; }
    }
}
