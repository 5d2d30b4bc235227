/*
 * Exports the map's minimap as a PNG in the temporary cache folder. In the editor the file then
 * goes to a native export dialog; elsewhere its path is shown in a message. Without icons, the
 * provider's realtime base texture is used at once. With icons, the retriever generates a texture
 * and the export finishes in its callback. A scale more than 0.01 away from 1 copies the pixels
 * into a new texture and resamples it by nearest-pixel lookup.
 */
using Minimap;
using SongsOfConquest.Client.Menu;
using SongsOfConquest.Client.Menu.Popup;
using SongsOfConquest.Common;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class MapEditorImageExporter : IMapEditorImageExporter
    {
        private readonly IMinimapProvider _minimapProvider;
        private readonly IMinimapRetriever _minimapRetriever;
        private readonly IMenuSystem _menuSystem;

        public MapEditorImageExporter(IMinimapProvider minimapProvider, IMinimapRetriever minimapRetriever, IMenuSystem menuSystem)
        {
            _minimapProvider = minimapProvider;
            _minimapRetriever = minimapRetriever;
            _menuSystem = menuSystem;
        }

        public void ExportMinimap(string name, float scale, bool withIcons)
        {
            // The name gets ".png" appended, so "Map" becomes Map.png in the cache folder and
            // replaces any earlier export of that name.
            var exportFilePath = System.IO.Path.Combine(Application.temporaryCachePath, name + ".png");
            if (!withIcons)
            {
                var baseTexture = _minimapProvider.RealtimeBaseTexture;
                FinalizeMinimapExport(scale, baseTexture, exportFilePath);
            }
            else
            {
                _minimapRetriever.GenerateMinimapTexture().Wait(imageResult =>
                {
                    FinalizeMinimapExport(scale, imageResult, exportFilePath);
                });
            }
        }

        private void FinalizeMinimapExport(float scale, Texture2D image, string filePath)
        {
            // A null image from either path ends the export without writing a file or showing
            // anything.
            if (image != null)
            {
                // With this tolerance, a scale of 1.005 writes the image unchanged, while 1.02
                // resamples it.
                if (Mathf.Abs(scale - 1f) > 0.01f)
                {
                    Texture2D newCompatibleTexture = new Texture2D(image.width, image.height);
                    image.filterMode = FilterMode.Point;
                    image.wrapMode = TextureWrapMode.Clamp;
                    newCompatibleTexture.SetPixels(image.GetPixels());
                    // The target size is rounded, so a 256-pixel-wide image at scale 0.5 becomes
                    // 128 pixels wide.
                    image = ScaleTextureLinear(newCompatibleTexture, Mathf.RoundToInt(image.width * scale), Mathf.RoundToInt(image.height * scale));
                }
                var bytes = image.EncodeToPNG();
                System.IO.File.WriteAllBytes(filePath, bytes);
                if (Application.isEditor)
                {
                    NativeFilePicker.ExportFile(filePath, null);
                }
                else
                {
                    // Outside the editor, the message body is the full path of the written file,
                    // under a localized header and OK label.
                    _menuSystem.ShowMessage(
                        header: _menuSystem.Localization.GetText("LevelEditor/ExportedMinimapHeader"),
                        message: filePath,
                        okText: _menuSystem.Localization.GetText("Common/Ok"));
                }
            }
        }

        //bilinear interpolation
        private Texture2D ScaleTextureBilinear(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);

            // Pixels of mip level 0 come back as one row-major array, so index i is column i %
            // targetWidth and row i / targetWidth.
            Color[] colorsResult = result.GetPixels(0);

            float incX = (1.0f / targetWidth);
            float incY = (1.0f / targetHeight);

            for (int i = 0; i < colorsResult.Length; i++)
            {
                // GetPixelBilinear takes coordinates from 0 to 1, so the column and row are turned
                // into fractions of the target size.
                colorsResult[i] = source.GetPixelBilinear(incX * ((float)i % targetWidth), incY * Mathf.Floor(i / targetWidth));
            }
            result.SetPixels(colorsResult, 0);
            // Apply uploads the edited pixels, and it also rebuilds mipmaps because the texture
            // was created with them.
            result.Apply();
            return result;
        }

        private Texture2D ScaleTextureLinear(Texture2D source, int targetWidth, int targetHeight)
        {
            Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, true);

            Color[] colorsResult = result.GetPixels(0);

            float incX = 1.0f / targetWidth;
            float incY = 1.0f / targetHeight;

            for (int i = 0; i < colorsResult.Length; i++)
            {
                // This maps a target column back to a source column. For example, when 256 is
                // scaled to 128, target column 10 reads source column floor(10 / 128 * 256) = 20.
                float pX = incX * ((float)i % targetWidth) * source.width;
                float pY = incY * Mathf.Floor(i / targetWidth) * source.height;
                // Flooring picks the nearest source pixel at or below the mapped point, so the
                // result is blocky rather than blended.
                colorsResult[i] = source.GetPixel(Mathf.FloorToInt(pX), Mathf.FloorToInt(pY));
            }
            result.SetPixels(colorsResult, 0);
            result.Apply();
            return result;
        }
    }
}
