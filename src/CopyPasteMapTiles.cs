/*
 * Holds one whole-map snapshot of per-tile layer values in memory. Copy reads nine layers for
 * every tile through the cartography facade's Map. Paste writes them back, but only when a
 * snapshot exists and the current map has the same width and height. Each Copy replaces the
 * previous snapshot, and one snapshot can be pasted any number of times.
 */
using System.Collections.Generic;
using Fennelia.Cartography;
using Fennelia.Cartography.Rendering;
using UnityEngine;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    public class CopyPasteMapTiles
    {
        private readonly ICartographyFacade _cartographyFacade;
        private byte[] _variations;
        /// <summary>
        /// One tile's value for each layer, plus the point it came from, so Paste writes each value
        /// back to that same place.
        /// </summary>
        private struct TileData
        {
            public Vector2Int point;
            public byte theme;
            public byte type;
            public byte elevation;
            public byte decoration;
            public byte effect;
            public byte water;
            public byte standaloneDecoration;
            public byte variation;
            public byte road;
        }

        /// <summary>
        /// The dimensions at copy time are checked against the map on Paste. data holds width ×
        /// height entries, for example 4096 for a 64 × 64 map.
        /// </summary>
        private class CopyData
        {
            public int width;
            public int height;
            public TileData[] data;
        }

        private CopyData _copy;

        public CopyPasteMapTiles(ICartographyFacade cartographyFacade)
        {
            this._cartographyFacade = cartographyFacade;
        }

        public void Copy()
        {
            var points = new List<TileData>();
            // The grid is filled column by column, x outer and y inner. Paste uses each entry's
            // stored point, so this order does not change where values land.
            for (int i = 0; i < _cartographyFacade.Map.Width; i++)
            {
                for (int y = 0; y < _cartographyFacade.Map.Height; y++)
                {
                    Vector2Int point = new Vector2Int(i, y);
                    points.Add(new TileData()
                    {
                        point = point,
                        theme = _cartographyFacade.Map.GetTheme(point),
                        type = _cartographyFacade.Map.GetType(point),
                        elevation = _cartographyFacade.Map.GetElevation(point),
                        decoration = _cartographyFacade.Map.GetDecoration(point),
                        effect = _cartographyFacade.Map.GetEffect(point),
                        water = _cartographyFacade.Map.GetWater(point),
                        standaloneDecoration = _cartographyFacade.Map.GetStandaloneDecoration(point),
                        variation = _cartographyFacade.Map.GetVariation(point),
                        road = _cartographyFacade.Map.GetRoad(point)
                    });
                }
            }

            _copy = new CopyData()
            {
                width = _cartographyFacade.Map.Width,
                height = _cartographyFacade.Map.Height,
                data = points.ToArray()
            };
        }

        public void Paste()
        {
            // An empty clipboard or a size mismatch ends Paste silently and leaves the map
            // untouched.
            if (_copy == null)
            {
                return;
            }
            if (_copy.width != _cartographyFacade.Map.Width)
            {
                return;
            }
            if (_copy.height != _cartographyFacade.Map.Height)
            {
                return;
            }

            foreach (var point in _copy.data)
            {
                _cartographyFacade.Map.SetTheme(point.point, point.theme);
                _cartographyFacade.Map.SetType(point.point, point.type);
                _cartographyFacade.Map.SetElevation(point.point, point.elevation);
                _cartographyFacade.Map.SetDecoration(point.point, point.decoration);
                _cartographyFacade.Map.SetEffect(point.point, point.effect);
                _cartographyFacade.Map.SetWater(point.point, point.water);
                _cartographyFacade.Map.SetStandaloneDecoration(point.point, point.standaloneDecoration);
                _cartographyFacade.Map.SetVariation(point.point, point.variation);
                _cartographyFacade.Map.SetRoad(point.point, point.road);
            }

            // Apply is called once, after every tile and layer has been set, rather than after
            // each set call.
            _cartographyFacade.Map.Apply(true);
        }
    }
}
