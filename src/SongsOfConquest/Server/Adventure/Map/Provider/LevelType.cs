namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// What kind of level a map file holds; each kind is stored in its own folder.
    /// </summary>
    public enum LevelType
    {
        Adventure,
        Battle,
        Campaign
    }
}
