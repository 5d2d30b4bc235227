namespace SongsOfConquest.Server.Adventure.Map.Provider
{
    /// <summary>
    /// Where a game reads its map from: a user's local file or the built-in maps.
    /// </summary>
    public enum MapProviderType
    {
        Local,
        Internal
    }
}
