// Stand-in for the analytics events namespace Analytics.Events: the files import it but send nothing through it.
namespace Analytics.Events
{
    /// <summary>Holds the namespace that <c>NewTool</c> and <c>MapEditorWindowInstaller</c> import.</summary>
    internal static class AnalyticsEvents
    {
    }
}
