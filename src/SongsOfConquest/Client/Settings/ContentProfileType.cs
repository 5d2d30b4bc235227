namespace SongsOfConquest.Client.Settings
{
    /// <summary>
    /// How finished a piece of content is, from released to development only. A profile includes
    /// every content profile at or below it (see <see cref="ContentProfileExtensions"/>).
    /// </summary>
    public enum ContentProfileType
    {
        Released = 0,
        Releasable_Demo = 1,
        Releasable = 2,
        Maintenance = 3,
        Tuning = 4,
        Unfinished = 5,
        Experimental = 6,
        InternalTesting = 7,
        Development = 8,
        _50 = 9,
        _75 = 10,
        Debug50 = 11,
        Debug75 = 12,
        /// <summary>Generated or unknown content, outside every profile.</summary>
        Random = 100,
    }
}
