namespace SongsOfConquest.Client.UI
{
    using UnityEngine;
    using UnityEngine.UI;

    /// <summary>
    /// An image showing a sprite (nothing is drawn).
    /// </summary>
    public class UIImage : UITransform
    {
        private Image _image;

        public Sprite Sprite { get; set; }

        public Color SpriteColor { get; set; } = Color.white;

        /// <summary>The engine image behind this element, added on first use.</summary>
        public Image GetImage()
        {
            if (_image == null)
            {
                _image = GetComponent<Image>() ?? gameObject.AddComponent<Image>();
            }

            _image.sprite = Sprite;
            return _image;
        }
    }
}
