namespace SongsOfConquest.Client.Settings
{
    /// <summary>
    /// The player's settings that the editor reads.
    /// </summary>
    public interface IClientSettings
    {
        DebugSettings Debug { get; }

        /// <summary>Open the previously edited map when the editor starts.</summary>
        bool LevelEditorAutoLoadPrevious { get; set; }

        bool LevelEditorShowGizmos { get; set; }

        bool AllowLargerStackSizesInLevelEditor { get; set; }
    }
}
