namespace SongsOfConquest.Client.MapGenerators
{
    /// <summary>
    /// Tile type values that the map generators fill the type layer with.
    /// </summary>
    public enum TileType : byte
    {
        None = 0,
        Land3 = 3,
        Ground1 = 4
    }
}
