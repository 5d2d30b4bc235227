namespace Minimap
{
    using Fennelia.Utilities;
    using UnityEngine;

    /// <summary>
    /// Renders the minimap with its icons into a texture.
    /// </summary>
    public interface IMinimapRetriever
    {
        Async<Texture2D> GenerateMinimapTexture();
    }
}
