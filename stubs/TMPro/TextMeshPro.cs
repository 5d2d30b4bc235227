// Stand-in for TextMesh Pro's TextMeshPro: a text in the world; holds its text, draws nothing.
namespace TMPro
{
    public class TextMeshPro : TMP_Text
    {
    }
}
