/*
 * Settings for generators that take no options; analytics data is empty.
 */
namespace SongsOfConquest.LevelEditor
{
    public class EmptyMapGeneratorSettings : ILevelEditorMapGeneratorSettings
    {
        public string AnalyticsData => string.Empty;
    }
}
