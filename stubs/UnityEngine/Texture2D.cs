// Stand-in for UnityEngine's Texture2D: an image with real pixel storage (bottom row first, as in Unity).
namespace UnityEngine
{
    using System;

    public class Texture2D : Texture
    {
        private Color[] _pixels;
        private int _width;
        private int _height;

        /// <summary>A blank 2x2 texture, the value a blank serialized reference gets.</summary>
        internal Texture2D() : this(2, 2)
        {
        }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true)
        {
        }

        /// <summary>
        /// mipChain is ignored: only one level of pixels is kept, whatever the argument.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain)
        {
            _width = width;
            _height = height;
            format = textureFormat;
            _pixels = new Color[width * height];
        }

        public int width
        {
            get { return _width; }
        }

        public int height
        {
            get { return _height; }
        }

        public TextureFormat format { get; private set; }

        public Color GetPixel(int x, int y)
        {
            if (_width == 0 || _height == 0)
            {
                return Color.clear;
            }
            x = Math.Clamp(x, 0, _width - 1);
            y = Math.Clamp(y, 0, _height - 1);
            return _pixels[y * _width + x];
        }

        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * _width - 0.5f;
            float y = v * _height - 0.5f;
            int x0 = Mathf.FloorToInt(x);
            int y0 = Mathf.FloorToInt(y);
            float tx = x - x0;
            float ty = y - y0;
            Color bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            Color top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        public void SetPixel(int x, int y, Color color)
        {
            if (x >= 0 && y >= 0 && x < _width && y < _height)
            {
                _pixels[y * _width + x] = color;
            }
        }

        public Color[] GetPixels()
        {
            return (Color[])_pixels.Clone();
        }

        public Color[] GetPixels(int miplevel)
        {
            // miplevel is ignored and the full image always comes back; Unity returns the smaller
            // image for a higher mip level.
            return GetPixels();
        }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != _pixels.Length)
            {
                throw new ArgumentException("Texture2D.SetPixels: size of data to be filled was larger than the size of data in the texture.");
            }
            Array.Copy(colors, _pixels, colors.Length);
        }

        public void SetPixels(Color[] colors, int miplevel)
        {
            SetPixels(colors);
        }

        /// <summary>Gives the texture a new size with cleared pixels (what LoadImage does).</summary>
        internal void SetSize(int width, int height)
        {
            _width = width;
            _height = height;
            _pixels = new Color[width * height];
        }

        /// <summary>Uploading to the graphics card: nothing to do here.</summary>
        public void Apply()
        {
        }
    }
}
