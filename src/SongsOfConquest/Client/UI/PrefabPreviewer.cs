// Stand-in for the game's prefab preview renderer: the preview is a blank texture of the asked size.
namespace SongsOfConquest.Client.UI
{
    using System;
    using Fennelia.Utilities;
    using UnityEngine;

    public class PrefabPreviewer : IPrefabPreviewer
    {
        public Async<(Texture2D resultTexture, string previewTexture)> GeneratePreview(GameObject prefab, int width, int height, string key)
        {
            var texture = new Texture2D(Math.Max(1, width), Math.Max(1, height));
            return Async<(Texture2D resultTexture, string previewTexture)>.MakePrecompleted((texture, key));
        }

        /// <summary>Nothing is cached: each preview is made on request.</summary>
        public void ClearCache()
        {
        }
    }
}
