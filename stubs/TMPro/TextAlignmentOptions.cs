// Stand-in for TextMesh Pro's TextAlignmentOptions: the text alignments, with the real values.
namespace TMPro
{
    public enum TextAlignmentOptions
    {
        TopLeft = 257,
        Center = 514,
        Bottom = 1026,
    }
}
