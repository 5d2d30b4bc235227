namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// Which map a game starts with: a resolved file path for a local map, the path name for a
    /// built-in one.
    /// </summary>
    public class MapProviderData
    {
        public string path;
        public MapProviderType type;
        public LevelType levelType;
    }
}
