namespace SongsOfConquest.Client.Menu.Tooltip
{
    /// <summary>
    /// The text shown when hovering an interface element.
    /// </summary>
    public class TooltipDescription
    {
        public TooltipDescription(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }
}
