namespace SongsOfConquest.Common.Details
{
    using SongsOfConquest.Common.Localization;

    /// <summary>
    /// Content of a tooltip or details panel, drawn line by line into an
    /// <see cref="IDetailsDrawer"/>.
    /// </summary>
    public interface IDetails
    {
        void Draw(IDetailsDrawer drawer, ILocalizationHandler loc);
    }
}
