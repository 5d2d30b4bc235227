using System.Collections;
using Fennelia.Utilities;
using SongsOfConquest.Client.MapGenerators;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// Base of the generators that shape a map from a height field: tiles below the water level
	/// become water, the rest land whose elevation rises with the value.
	/// </summary>
	public abstract class AbstractLandscapeEditorMapGenerator : IEditorMapGenerator
	{
		/// <summary>
		/// The elevation of the lowest land; an empty map is flat at this height.
		/// </summary>
		private const byte BaseLandElevation = 2;
		/// <summary>
		/// Normalized values below this become water; the land above rises in ElevationLevels steps.
		/// </summary>
		private const float WaterLevel = 0.25f;
		private const int ElevationLevels = 3;

		public abstract LevelEditorMapGeneratorType Type { get; }

		public abstract Async<AsyncResponse<MapFormat>> Generate(Vector2Int size, ILevelEditorMapGeneratorSettings settings);

		public abstract MapFormat GenerateSync(Vector2Int size, ILevelEditorMapGeneratorSettings settings);

		/// <summary>
		/// Writes the type, elevation and water layers from the normalized values, yielding once per
		/// column so a coroutine run spreads the work.
		/// </summary>
		protected IEnumerator GenerateGroundFromNoise(MapFormat mapFormat, MapGeneratorBase noise)
		{
			Vector2Int size = mapFormat.Metadata.Size;
			MapFormat.MapContents contents = mapFormat.Contents;

			for (int x = 0; x < size.x; x++)
			{
				for (int y = 0; y < size.y; y++)
				{
					int index = mapFormat.PointToIndex(new Vector2Int(x, y));
					float value = noise.Values[x, y];

					if (value < WaterLevel)
					{
						contents.Water[index] = 1;
						contents.Elevations[index] = 0;
					}
					else
					{
						// Land from the water level up to 1 is split into equal elevation steps
						// above the base land height.
						float landHeight = (value - WaterLevel) / (1f - WaterLevel);
						int step = Mathf.Min(ElevationLevels - 1, Mathf.FloorToInt(landHeight * ElevationLevels));
						contents.Water[index] = 0;
						contents.Types[index] = (byte)TileType.Land3;
						contents.Elevations[index] = (byte)(BaseLandElevation + step);
					}
				}

				yield return null;
			}
		}
	}
}
