namespace SongsOfConquest.Client.UI
{
    using Fennelia.Utilities;
    using UnityEngine;

    /// <summary>
    /// Renders a preview picture of a prefab.
    /// </summary>
    public interface IPrefabPreviewer
    {
        /// <summary>
        /// Renders <paramref name="prefab"/> into a texture of the given size; the result carries
        /// <paramref name="key"/> back (as previewTexture) so the caller can tell which request it
        /// answers.
        /// </summary>
        Async<(Texture2D resultTexture, string previewTexture)> GeneratePreview(GameObject prefab, int width, int height, string key);

        /// <summary>
        /// Drops the previews rendered so far.
        /// </summary>
        void ClearCache();
    }
}
