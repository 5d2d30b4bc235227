namespace SongsOfConquest.Common.Details
{
    /// <summary>
    /// The frame a details panel is drawn in.
    /// </summary>
    public enum DetailsFrame
    {
        View,
    }
}
