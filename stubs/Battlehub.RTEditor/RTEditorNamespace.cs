// Stand-in for Battlehub's RTEditor namespace: the older save/load windows import it but use none of its members.
namespace Battlehub.RTEditor
{
    /// <summary>Holds the namespace that <c>SaveLoadToolUI</c> and <c>SaveLoadToolEntryUI</c> import.</summary>
    internal static class RTEditorNamespace
    {
    }
}
