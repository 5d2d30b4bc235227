namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// How a map is listed in the game's map browser.
    /// </summary>
    public enum MapTag
    {
        None,
        Skirmish,
        Scenario
    }
}
