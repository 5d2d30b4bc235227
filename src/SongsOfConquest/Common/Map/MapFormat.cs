using Fennelia.Utilities;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// A level as it is edited and stored: the metadata (name, size, rules) and the contents
    /// (one byte per tile in each layer, the map entities and the starting resources). Every
    /// layer is a flat array of width * height entries indexed x + y * width.
    /// </summary>
    public partial class MapFormat
    {
        public AdventureMapMetadata Metadata = new AdventureMapMetadata();
        public MapContents Contents = new MapContents();

        public MapFormat()
        {
        }

        /// <summary>
        /// A blank map of the given size with every layer allocated and zero.
        /// </summary>
        public MapFormat(int width, int height)
        {
            int tileCount = width * height;

            Metadata.Size = new Vector2Int(width, height);

            Contents.TypesArray = new byte[tileCount];
            Contents.CustomTypesArray = new byte[tileCount];
            Contents.ThemesArray = new byte[tileCount];
            Contents.ElevationsArray = new byte[tileCount];
            Contents.DecorationsArray = new byte[tileCount];
            Contents.EffectsArray = new byte[tileCount];
            Contents.StandaloneDecorationsArray = new byte[tileCount];
            Contents.RoadsArray = new byte[tileCount];
            Contents.BridgesArray = new byte[tileCount];
            Contents.WaterArray = new byte[tileCount];
            Contents.VariationsArray = new byte[tileCount];
        }

        /// <summary>
        /// Index of the point in the layer arrays. Points outside the map give an index of
        /// another row or outside the arrays.
        /// </summary>
        public int PointToIndex(Vector2Int point)
        {
            return point.x + point.y * Metadata.Size.x;
        }

        public bool IsPointWithinMap(Vector2Int point)
        {
            return point.x >= 0 && point.y >= 0 && point.x < Metadata.Size.x && point.y < Metadata.Size.y;
        }

        /// <summary>
        /// A deep copy made by a round trip through JSON, so nothing is shared with this map.
        /// </summary>
        public MapFormat Copy(IJsonSerializer jsonSerializer)
        {
            return jsonSerializer.FromJson<MapFormat>(jsonSerializer.ToJson(this));
        }
    }
}
