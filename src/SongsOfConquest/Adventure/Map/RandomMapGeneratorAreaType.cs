namespace SongsOfConquest.Adventure.Map
{
    /// <summary>
    /// The kinds of area a random map layout is made of.
    /// </summary>
    public enum RandomMapGeneratorAreaType
    {
        Town,
        Settlement,
        Treasure,
    }
}
