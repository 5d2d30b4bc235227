namespace SongsOfConquest.Client.Settings
{
    using System;

    /// <summary>
    /// The debug part of the client settings.
    /// </summary>
    [Serializable]
    public class DebugSettings
    {
        public ContentProfileType ContentProfile = ContentProfileType.Development;
    }
}
