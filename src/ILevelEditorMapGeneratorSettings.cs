/*
 * Generator settings that expose only an analytics data string.
 */
namespace SongsOfConquest.LevelEditor
{
    public interface ILevelEditorMapGeneratorSettings
    {
        string AnalyticsData { get; }
    }
}
