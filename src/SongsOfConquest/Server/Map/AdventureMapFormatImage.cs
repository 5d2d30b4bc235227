using UnityEngine;

namespace SongsOfConquest.Server.Map
{
    /// <summary>
    /// An image stored with a map, such as its minimap; saved as a PNG file beside the map.
    /// </summary>
    public class AdventureMapFormatImage
    {
        public enum ImageType
        {
            Minimap
        }

        public readonly ImageType Type;
        public readonly Texture2D Texture;

        public AdventureMapFormatImage(Texture2D texture, ImageType type)
        {
            Texture = texture;
            Type = type;
        }
    }
}
