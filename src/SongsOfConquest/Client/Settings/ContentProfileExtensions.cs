namespace SongsOfConquest.Client.Settings
{
    public static class ContentProfileExtensions
    {
        /// <summary>
        /// True when content marked <paramref name="content"/> is shown under
        /// <paramref name="profile"/>.
        /// </summary>
        public static bool IsIncludedInProfile(this ContentProfileType profile, ContentProfileType content)
        {
            return content <= profile;
        }
    }
}
