namespace SongsOfConquest.Client.Menu
{
    using System;
    using SongsOfConquest.Common.Map;

    /// <summary>
    /// Copies a map entity to the clipboard as JSON.
    /// </summary>
    public interface IClipboardUtility
    {
        /// <summary>Called when an entity is copied.</summary>
        Action OnClipboardChanged { get; set; }

        /// <summary>The last copied entity; null before the first copy.</summary>
        MapEntityFormat CopiedMapEntity { get; }

        /// <summary>The last copied entity as JSON.</summary>
        string ClipboardEntityString { get; }

        void CopyEntity(MapEntityFormat entity);
    }
}
