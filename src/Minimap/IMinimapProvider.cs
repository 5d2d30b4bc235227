namespace Minimap
{
    using System;
    using UnityEngine;

    /// <summary>
    /// Supplies the textures the minimap is drawn from.
    /// </summary>
    public interface IMinimapProvider
    {
        /// <summary>Called when the map changed and the textures should be read again.</summary>
        Action OnMapChanged { get; set; }

        /// <summary>The map as it is now.</summary>
        Texture2D RealtimeBaseTexture { get; }

        /// <summary>A prepared image of the map; null when there is none.</summary>
        Texture2D BaseTexture { get; }
    }
}
