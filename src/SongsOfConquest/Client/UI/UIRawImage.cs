namespace SongsOfConquest.Client.UI
{
    using UnityEngine;

    /// <summary>
    /// An image showing a texture (nothing is drawn).
    /// </summary>
    public class UIRawImage : UITransform
    {
        public Texture Texture { get; set; }
    }
}
