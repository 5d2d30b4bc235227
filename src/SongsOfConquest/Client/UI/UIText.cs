namespace SongsOfConquest.Client.UI
{
    /// <summary>
    /// A text label of the engine's plain text component; it keeps its text like <see cref="UITextMesh"/>.
    /// </summary>
    public class UIText : UITextMesh
    {
    }
}
