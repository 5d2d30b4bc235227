using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Fennelia.Cartography;
using Fennelia.Utilities;
using SongsOfConquest.Adventure.Map;
using SongsOfConquest.Client.MapGenerators;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Random = UnityEngine.Random;

namespace SongsOfConquest.LevelEditor
{
	/// <summary>
	/// The RandomMap generator: a flat land map on which the chosen layout's areas are laid out,
	/// those of the layout and then those of its sub-layout, each nudged by the seed. Every area is
	/// a fan of triangles around its centre and places its own entities through the random-map
	/// cache, so nothing is placed on blocked tiles.
	/// </summary>
	public class RandomMapAdventureEditorMapGenerator : IEditorMapGenerator
	{
		private const int TrianglesPerArea = 6;

		private readonly IMapEntityLevelEditorFacade _mapEntityFacade;
		private readonly ICartographyManifest _cartographyManifest;
		private readonly ICartographyConverter _converter;
		private readonly IRandomMapGeneratorLayoutManifest _layoutManifest;

		public LevelEditorMapGeneratorType Type => LevelEditorMapGeneratorType.RandomMap;

		public RandomMapAdventureEditorMapGenerator(IMapEntityLevelEditorFacade mapEntityFacade, ICartographyManifest cartographyManifest, ICartographyConverter converter, IRandomMapGeneratorLayoutManifest layoutManifest)
		{
			_mapEntityFacade = mapEntityFacade;
			_cartographyManifest = cartographyManifest;
			_converter = converter;
			_layoutManifest = layoutManifest;
		}

		public Async<AsyncResponse<MapFormat>> Generate(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
		{
			return Async<AsyncResponse<MapFormat>>.MakePrecompleted(new AsyncResponse<MapFormat>(true, GenerateSync(size, settings), ""));
		}

		public MapFormat GenerateSync(Vector2Int size, ILevelEditorMapGeneratorSettings settings)
		{
			// Seeding makes a run repeat for the same seed.
			var randomMapSettings = settings as RandomMapGeneratorSettings;
			Random.InitState(unchecked((int)(randomMapSettings?.RandomSeed ?? 0u)));

			// The chosen layout (the first one when none is chosen) with the chosen sub-layout; -1,
			// or one the layout does not have, is picked by the seed.
			IRandomMapGeneratorLayout layout = _layoutManifest.GetAll().FirstOrDefault(x => x.identifier == randomMapSettings?.LayoutIdentifier) ?? _layoutManifest.GetAll().First();
			var layoutAreas = new List<RandomMapGeneratorLayoutArea>(layout.areas);
			if (layout.layouts.Length > 0)
			{
				int sublayout = randomMapSettings?.Sublayout ?? -1;
				if (sublayout < 0 || sublayout >= layout.layouts.Length)
				{
					sublayout = Random.Range(0, layout.layouts.Length);
				}
				layoutAreas.AddRange(layout.layouts[sublayout].areas);
			}

			// The areas are laid out on the same flat land an empty map has.
			MapFormat mapFormat = new EmptyAdventureEditorMapGenerator().GenerateSync(size, settings);

			var mapCache = new RandomMapGeneratorMapCache(mapFormat, _cartographyManifest, _converter);
			try
			{
				foreach (IRandomMapGeneratorArea area in CreateAreas(size, layoutAreas))
				{
					IEnumerator placement = area.PlaceObjects(_mapEntityFacade, mapCache, mapFormat);
					while (placement.MoveNext()) {}
				}
			}
			finally
			{
				mapCache.Dispose();
			}

			return mapFormat;
		}

		/// <summary>
		/// Centres are placed on the layout's fractions of the map size and moved up to a tenth of the
		/// radius at random; the radius is an eighth of the shorter side, at least 3 tiles.
		/// </summary>
		private static List<IRandomMapGeneratorArea> CreateAreas(Vector2Int size, List<RandomMapGeneratorLayoutArea> layoutAreas)
		{
			int radius = Mathf.Max(3, Mathf.Min(size.x, size.y) / 8);

			var result = new List<IRandomMapGeneratorArea>();
			foreach (RandomMapGeneratorLayoutArea layoutArea in layoutAreas)
			{
				AbstractRandomMapGeneratorArea area = layoutArea.Type switch
				{
					RandomMapGeneratorAreaType.Town => new RandomMapGeneratorTownArea(radius),
					RandomMapGeneratorAreaType.Settlement => new RandomMapGeneratorSettlementArea(radius),
					_ => new RandomMapGeneratorTreasureArea(radius),
				};
				Vector2 relativeCenter = layoutArea.Center;
				int jitter = Mathf.Max(1, radius / 10);
				area.Center = new Vector2Int(
					Mathf.Clamp(Mathf.RoundToInt(relativeCenter.x * (size.x - 1)) + Random.Range(-jitter, jitter + 1), 0, size.x - 1),
					Mathf.Clamp(Mathf.RoundToInt(relativeCenter.y * (size.y - 1)) + Random.Range(-jitter, jitter + 1), 0, size.y - 1));
				area.AreaTriangles = CreateTriangles(area.Center, area.RadiusInTiles, size);
				area.CalculateTiles();
				result.Add(area);
			}

			return result;
		}

		/// <summary>
		/// A fan of triangles from the centre to points on the circle, turned by a random angle;
		/// each triangle holds the map tiles inside it.
		/// </summary>
		private static List<RandomMapGeneratorAreaTriangle> CreateTriangles(Vector2Int center, int radius, Vector2Int size)
		{
			float startAngle = Random.Range(0f, 2f * Mathf.PI);
			var rim = new Vector2Int[TrianglesPerArea];
			for (int i = 0; i < TrianglesPerArea; i++)
			{
				float angle = startAngle + 2f * Mathf.PI * i / TrianglesPerArea;
				rim[i] = center + new Vector2Int(Mathf.RoundToInt(Mathf.Cos(angle) * radius), Mathf.RoundToInt(Mathf.Sin(angle) * radius));
			}

			var triangles = new List<RandomMapGeneratorAreaTriangle>();
			for (int i = 0; i < TrianglesPerArea; i++)
			{
				var triangle = new RandomMapGeneratorAreaTriangle();
				triangle.EdgePoints.Add(center);
				triangle.EdgePoints.Add(rim[i]);
				triangle.EdgePoints.Add(rim[(i + 1) % TrianglesPerArea]);
				triangle.RecalculateCenter();
				FillContainingPoints(triangle, size);
				triangles.Add(triangle);
			}

			return triangles;
		}

		/// <summary>
		/// Adds the tiles inside the triangle or on its edges, leaving out the map's outer ring.
		/// </summary>
		private static void FillContainingPoints(RandomMapGeneratorAreaTriangle triangle, Vector2Int size)
		{
			Vector2Int a = triangle.EdgePoints[0];
			Vector2Int b = triangle.EdgePoints[1];
			Vector2Int c = triangle.EdgePoints[2];

			int minX = Mathf.Max(1, Mathf.Min(a.x, Mathf.Min(b.x, c.x)));
			int maxX = Mathf.Min(size.x - 2, Mathf.Max(a.x, Mathf.Max(b.x, c.x)));
			int minY = Mathf.Max(1, Mathf.Min(a.y, Mathf.Min(b.y, c.y)));
			int maxY = Mathf.Min(size.y - 2, Mathf.Max(a.y, Mathf.Max(b.y, c.y)));

			for (int x = minX; x <= maxX; x++)
			{
				for (int y = minY; y <= maxY; y++)
				{
					var p = new Vector2Int(x, y);
					long d1 = Cross(a, b, p);
					long d2 = Cross(b, c, p);
					long d3 = Cross(c, a, p);
					bool hasNegative = d1 < 0 || d2 < 0 || d3 < 0;
					bool hasPositive = d1 > 0 || d2 > 0 || d3 > 0;
					if (!(hasNegative && hasPositive))
					{
						triangle.ContainingPoints.Add(p);
					}
				}
			}
		}

		private static long Cross(Vector2Int a, Vector2Int b, Vector2Int p)
		{
			return (long)(b.x - a.x) * (p.y - a.y) - (long)(b.y - a.y) * (p.x - a.x);
		}
	}
}
