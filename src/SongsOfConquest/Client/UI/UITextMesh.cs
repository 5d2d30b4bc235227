/*
 * Holds a text label's content and style in plain properties, with helpers that build multi-line
 * text by appending.
 */
namespace SongsOfConquest.Client.UI
{
    using UnityEngine;

    /// <summary>
    /// A text label; it keeps its text and style (nothing is drawn).
    /// </summary>
    public class UITextMesh : UITransform, IUITextMesh
    {
        public string Text { get; set; } = string.Empty;

        public FontType FontType { get; set; } = FontType.Paragraph;

        public FontColor FontColor { get; set; } = FontColor.Default;

        public HorizontalAlignment HorizontalAlignment { get; set; } = HorizontalAlignment.Left;

        public VerticalAlignment VerticalAlignment { get; set; } = VerticalAlignment.Middle;

        public bool WordWrapping { get; set; }

        public bool RaycastTarget { get; set; } = true;

        public Color color { get; set; } = Color.white;

        public void ClearText()
        {
            Text = string.Empty;
        }

        /// <summary>
        /// Every appended piece ends with a newline, so after any append the text ends with one.
        /// </summary>
        public void AppendText(string text)
        {
            Text += text + "\n";
        }

        /// <summary>Appends a "label: value" line.</summary>
        public void AppendStats(string label, object value)
        {
            // For example, AppendStats("Gold", 5) adds "Gold: 5" and a newline; a null value gives
            // an empty part after the colon.
            AppendText($"{label}: {value}");
        }
    }
}
