/*
 * Resizes a map's tile layers and entity list in place, growing or shrinking around a chosen
 * offset. Padding and Crop only work out an offset and a new size, reject sizes that would leave
 * no tiles, and hand off to Resize. Resize rebuilds every layer with ResizeLayer, shifts or drops
 * entities, and finally stores the new size in the metadata. Layers are addressed as x + y *
 * width.
 */
using System;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Resizing a map in place. The ground layers (types, themes, elevations) of new tiles copy
    /// the nearest old edge tile; the other layers start empty. Map entities keep their place on
    /// the ground and are removed when it is cut away.
    /// </summary>
    public static class MapFormatExtensions
    {
        /// <summary>
        /// Adds value tiles on every side of the map; a negative value removes tiles instead.
        /// </summary>
        public static void Padding(this MapFormat map, int value)
        {
            Vector2Int oldSize = map.Metadata.Size;
            // Each side grows by value; for example, 64x64 with value 2 gives 68x68, and with
            // value -2 gives 60x60.
            Vector2Int newSize = new Vector2Int(oldSize.x + value * 2, oldSize.y + value * 2);

            if (newSize.x <= 0 || newSize.y <= 0)
            {
                Debug.LogWarning($"Padding of {value} would leave no map; the map is unchanged");
                return;
            }

            // With an offset of -value, value 2 makes new tile (2, 2) read old (0, 0), and value
            // -2 makes new (0, 0) read old (2, 2).
            Resize(map, new Vector2Int(-value, -value), newSize);
        }

        /// <summary>
        /// Keeps the width by height tiles starting at (x, y); the region is limited to the map.
        /// </summary>
        public static void Crop(this MapFormat map, byte x, byte y, byte width, byte height)
        {
            Vector2Int oldSize = map.Metadata.Size;
            // A start point past the edge is pulled onto the last row or column, and the size is
            // cut to what remains; for example, width 10 at x 60 on a 64-wide map keeps 4 columns.
            int left = Math.Min((int)x, oldSize.x - 1);
            int bottom = Math.Min((int)y, oldSize.y - 1);
            Vector2Int newSize = new Vector2Int(Math.Min(width, oldSize.x - left), Math.Min(height, oldSize.y - bottom));

            if (newSize.x <= 0 || newSize.y <= 0)
            {
                Debug.LogWarning($"Crop to {width}x{height} at ({x}, {y}) would leave no map; the map is unchanged");
                return;
            }

            Resize(map, new Vector2Int(left, bottom), newSize);
        }

        /// <summary>
        /// New tile (i, j) takes old tile (i + offset.x, j + offset.y).
        /// </summary>
        private static void Resize(MapFormat map, Vector2Int offset, Vector2Int newSize)
        {
            Vector2Int oldSize = map.Metadata.Size;
            MapFormat.MapContents contents = map.Contents;

            contents.TypesArray = ResizeLayer(contents.TypesArray, oldSize, offset, newSize, true);
            contents.ThemesArray = ResizeLayer(contents.ThemesArray, oldSize, offset, newSize, true);
            contents.ElevationsArray = ResizeLayer(contents.ElevationsArray, oldSize, offset, newSize, true);
            contents.CustomTypesArray = ResizeLayer(contents.CustomTypesArray, oldSize, offset, newSize, false);
            contents.DecorationsArray = ResizeLayer(contents.DecorationsArray, oldSize, offset, newSize, false);
            contents.EffectsArray = ResizeLayer(contents.EffectsArray, oldSize, offset, newSize, false);
            contents.StandaloneDecorationsArray = ResizeLayer(contents.StandaloneDecorationsArray, oldSize, offset, newSize, false);
            contents.RoadsArray = ResizeLayer(contents.RoadsArray, oldSize, offset, newSize, false);
            contents.BridgesArray = ResizeLayer(contents.BridgesArray, oldSize, offset, newSize, false);
            contents.WaterArray = ResizeLayer(contents.WaterArray, oldSize, offset, newSize, false);
            contents.VariationsArray = ResizeLayer(contents.VariationsArray, oldSize, offset, newSize, false);

            // Walks backwards so that RemoveAt does not shift entities not yet visited.
            for (int i = contents.MapEntities.Count - 1; i >= 0; i--)
            {
                MapEntityFormat entity = contents.MapEntities[i];
                int x = entity.X - offset.x;
                int y = entity.Y - offset.y;

                // Also drops entities past 255, which byte coordinates cannot hold; for example,
                // one at x 250 after padding by 10 would need 260.
                if (x < 0 || y < 0 || x >= newSize.x || y >= newSize.y || x > byte.MaxValue || y > byte.MaxValue)
                {
                    contents.MapEntities.RemoveAt(i);
                    continue;
                }

                entity.X = (byte)x;
                entity.Y = (byte)y;
            }

            // Set last, because every layer above is rebuilt against the old size.
            map.Metadata.Size = newSize;
        }

        private static byte[] ResizeLayer(byte[] layer, Vector2Int oldSize, Vector2Int offset, Vector2Int newSize, bool extendEdges)
        {
            // A null layer comes back as a zeroed array of the new size, so after a resize every
            // layer exists.
            byte[] resized = new byte[newSize.x * newSize.y];

            if (layer == null)
            {
                return resized;
            }

            for (int j = 0; j < newSize.y; j++)
            {
                for (int i = 0; i < newSize.x; i++)
                {
                    int oldX = i + offset.x;
                    int oldY = j + offset.y;
                    bool inside = oldX >= 0 && oldY >= 0 && oldX < oldSize.x && oldY < oldSize.y;

                    if (!inside)
                    {
                        if (!extendEdges)
                        {
                            continue;
                        }

                        // Edge extension: with padding 2, new tile (0, 0) maps to old (-2, -2),
                        // which is clamped to (0, 0), the nearest corner.
                        oldX = Math.Clamp(oldX, 0, oldSize.x - 1);
                        oldY = Math.Clamp(oldY, 0, oldSize.y - 1);
                    }

                    int oldIndex = oldX + oldY * oldSize.x;

                    // Tiles that a short layer never stored are skipped and stay 0.
                    if (oldIndex < layer.Length)
                    {
                        resized[i + j * newSize.x] = layer[oldIndex];
                    }
                }
            }

            return resized;
        }
    }
}
