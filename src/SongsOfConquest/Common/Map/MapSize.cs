namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Side length in tiles of a square adventure map.
    /// </summary>
    public enum MapSize
    {
        Small = 64,
        Medium = 96,
        Large = 125,
        ExtraLarge = 160
    }
}
