/*
 * Holds the saved contents of one map: byte-per-tile layers, the placed entities and the starting
 * resources. Each layer is laid out row by row with the map width as stride, the way
 * MapFormatExtensions indexes it. A layer may be null or shorter than the map; MapManager reads
 * the missing part as 0 and grows the layer on write. The short-named properties are aliases
 * marked JsonIgnore, so Newtonsoft.Json writes each layer once, under its Array name;
 * CustomTypesArray and BridgesArray have no alias.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using SongsOfConquest.Common.Economy;

namespace SongsOfConquest.Common.Map
{
    public partial class MapFormat
    {
        /// <summary>
        /// The tile layers, one byte per tile, and what stands on the map. The layers without the
        /// Array suffix are the same arrays under their short names.
        /// </summary>
        [Serializable]
        public class MapContents
        {
            /// <summary>
            /// Any layer may be null on a map saved before that layer existed; readers then return
            /// 0 and writers allocate the array.
            /// </summary>
            public byte[] TypesArray;
            public byte[] CustomTypesArray;
            public byte[] ThemesArray;
            public byte[] ElevationsArray;
            public byte[] DecorationsArray;
            public byte[] EffectsArray;
            public byte[] StandaloneDecorationsArray;
            public byte[] RoadsArray;
            public byte[] BridgesArray;
            public byte[] WaterArray;
            public byte[] VariationsArray;

            /// <summary>
            /// Entity positions are tile coordinates into these same layers, kept in step by
            /// MapFormatExtensions.Resize.
            /// </summary>
            public List<MapEntityFormat> MapEntities = new List<MapEntityFormat>();

            /// <summary>
            /// Starts as an empty state, so a new map always has one.
            /// </summary>
            public TeamResourcesState StartingResources = new TeamResourcesState();

            [JsonIgnore]
            public byte[] Types
            {
                get => TypesArray;
                set => TypesArray = value;
            }

            [JsonIgnore]
            public byte[] Themes
            {
                get => ThemesArray;
                set => ThemesArray = value;
            }

            [JsonIgnore]
            public byte[] Elevations
            {
                get => ElevationsArray;
                set => ElevationsArray = value;
            }

            [JsonIgnore]
            public byte[] Decorations
            {
                get => DecorationsArray;
                set => DecorationsArray = value;
            }

            [JsonIgnore]
            public byte[] Effects
            {
                get => EffectsArray;
                set => EffectsArray = value;
            }

            [JsonIgnore]
            public byte[] StandaloneDecorations
            {
                get => StandaloneDecorationsArray;
                set => StandaloneDecorationsArray = value;
            }

            [JsonIgnore]
            public byte[] Roads
            {
                get => RoadsArray;
                set => RoadsArray = value;
            }

            [JsonIgnore]
            public byte[] Water
            {
                get => WaterArray;
                set => WaterArray = value;
            }

            [JsonIgnore]
            public byte[] Variations
            {
                get => VariationsArray;
                set => VariationsArray = value;
            }
        }
    }
}
