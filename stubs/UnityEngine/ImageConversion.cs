// Stand-in for UnityEngine's ImageConversion: PNG encoding and decoding of a texture's pixels through the BigGustave package.
namespace UnityEngine
{
    using System;
    using System.IO;
    using BigGustave;

    public static class ImageConversion
    {
        public static byte[] EncodeToPNG(this Texture2D tex)
        {
            PngBuilder builder = PngBuilder.Create(tex.width, tex.height, true);
            for (int y = 0; y < tex.height; y++)
            {
                for (int x = 0; x < tex.width; x++)
                {
                    Color32 color = tex.GetPixel(x, y);
                    builder.SetPixel(new Pixel(color.r, color.g, color.b, color.a, false), x, tex.height - 1 - y);
                }
            }
            using (MemoryStream stream = new MemoryStream())
            {
                builder.Save(stream);
                return stream.ToArray();
            }
        }

        /// <summary>Replaces the texture's size and pixels with those of a PNG image; false when the data is no PNG.</summary>
        public static bool LoadImage(this Texture2D tex, byte[] data)
        {
            Png png;
            try
            {
                png = Png.Open(data);
            }
            catch (Exception)
            {
                return false;
            }
            tex.SetSize(png.Width, png.Height);
            for (int y = 0; y < png.Height; y++)
            {
                for (int x = 0; x < png.Width; x++)
                {
                    Pixel pixel = png.GetPixel(x, png.Height - 1 - y);
                    byte alpha = png.HasAlphaChannel ? pixel.A : (byte)255;
                    tex.SetPixel(x, y, new Color32(pixel.R, pixel.G, pixel.B, alpha));
                }
            }
            return true;
        }
    }
}
