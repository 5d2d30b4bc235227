// Replacement for the maker's framework cartography assets: the brushes, themes and colours, read from Data/Cartography.json.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using UnityEngine;

namespace Fennelia.Cartography
{
    /// <summary>
    /// The shipped cartography content. Every brush list starts with entry 0, "none", so a
    /// list's brush count is its length minus one.
    /// </summary>
    public class CartographyData
    {
        public class Theme
        {
            public string name;
            public string nameKey;
            public string contentProfile = "Released";
            public string color = "#808080";
            /// <summary>Decoration brushes not offered in the editor for this theme.</summary>
            public List<int> hiddenDecorations = new List<int>();
        }

        public class TileType
        {
            public string name;
            public string color = "#808080";
        }

        public class CustomType
        {
            public string name;
            public string specialEffectKey = string.Empty;
        }

        public class Brush
        {
            public string name;
            public bool hidden;
            public string color = "#808080";
        }

        public List<Theme> themes = new List<Theme>();
        public List<TileType> tileTypes = new List<TileType>();
        public List<CustomType> customTypes = new List<CustomType>();
        public List<Brush> decorations = new List<Brush>();
        public List<Brush> effects = new List<Brush>();
        public List<Brush> standaloneDecorations = new List<Brush>();
        public List<Brush> roads = new List<Brush>();
        public List<Brush> bridges = new List<Brush>();
        public List<Brush> water = new List<Brush>();

        public static string DefaultPath => Path.Combine(AppContext.BaseDirectory, "Data", "Cartography.json");

        public static CartographyData Load(string path = null)
        {
            string file = path ?? DefaultPath;
            if (!File.Exists(file))
            {
                Debug.LogError($"Cartography data not found at {file}");
                return new CartographyData();
            }

            return JsonConvert.DeserializeObject<CartographyData>(File.ReadAllText(file)) ?? new CartographyData();
        }

        public static int BrushCount(List<Brush> brushes) => Math.Max(0, brushes.Count - 1);

        public static Brush GetBrush(List<Brush> brushes, int index)
        {
            return index >= 0 && index < brushes.Count ? brushes[index] : new Brush { name = string.Empty, hidden = true };
        }

        public Color GetTileTypeColor(int index) => index >= 0 && index < tileTypes.Count ? ParseColor(tileTypes[index].color) : Color.black;
        public Color GetThemeColor(int index) => index >= 0 && index < themes.Count ? ParseColor(themes[index].color) : Color.gray;
        public Color GetWaterColor(int index) => ParseColor(GetBrush(water, index).color);
        public Color GetRoadColor(int index) => ParseColor(GetBrush(roads, index).color);

        /// <summary>Reads "#RRGGBB" or "#RRGGBBAA".</summary>
        public static Color ParseColor(string hex)
        {
            string digits = (hex ?? string.Empty).TrimStart('#');
            if (digits.Length != 6 && digits.Length != 8)
            {
                return Color.magenta;
            }

            float Channel(int i) => Convert.ToInt32(digits.Substring(i * 2, 2), 16) / 255f;
            return new Color(Channel(0), Channel(1), Channel(2), digits.Length == 8 ? Channel(3) : 1f);
        }
    }
}
