/*
 * Base class for random-map areas. An area is built from triangles. CalculateTiles flattens their
 * points into AllTiles and marks EdgeTiles, and subclasses then fill the area through
 * PlaceObjects. The shared placement helpers pick random tiles and test each candidate against a
 * RandomMapGeneratorMapCache. On success they append the entity's format to the MapFormat and
 * register it in the cache, so later candidates treat it as blocking. CalculateTiles must run
 * after AreaTriangles is filled and before the helpers, whose blueprint pools are static and
 * shared by every area instance.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Drawing;
using Fennelia.Cartography;
using Fennelia.Utilities;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Map;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public abstract class AbstractRandomMapGeneratorArea : IRandomMapGeneratorArea
    {
        public List<Vector2Int> AllTiles { get; set; } = new ();
        public List<Vector2Int> EdgeTiles { get; set; } = new ();
        public List<RandomMapGeneratorAreaTriangle> AreaTriangles { get; set; } = new ();
        public virtual Vector2Int Center { get; set; }
        public int RadiusInTiles { get; set; }

        /// <summary>
        /// The eight offsets around a tile, with (0,0) not among them; the extra-entity check in
        /// the edge placement relies on zero never being an offset.
        /// </summary>
        public static Vector2Int[] RelativeNeighbours = { new(-1, 1), new(0, 1), new(1, 1), new(-1, 0), new(1, 0), new(-1, -1), new(0, -1), new(1, -1) };

        public abstract IEnumerator PlaceObjects(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat);

        /// <summary>
        /// Rebuilds both lists from scratch, so it can run again after the triangles change. A tile
        /// is an edge tile when any of its eight neighbours is missing from AllTiles; for example,
        /// a corner tile of a filled square has only 3 neighbours inside, so it is added.
        /// </summary>
        public void CalculateTiles()
        {
            EdgeTiles.Clear();
            AllTiles.Clear();

            AreaTriangles.ForEach(x => { AllTiles.AddRange(x.ContainingPoints); });

            foreach (Vector2Int point in AllTiles)
            {
                int neighbours = 0;
                foreach (Vector2Int individualNeighbour in RelativeNeighbours)
                {
                    if (AllTiles.Contains(point + individualNeighbour))
                    {
                        neighbours++;
                    }
                }

                if (neighbours < 8)
                {
                    EdgeTiles.Add(point);
                }
            }
        }

        /// <summary>
        /// Draws the circle of RadiusInTiles around Center plus each triangle's outline, for editor
        /// debugging.
        /// </summary>
        public void DebugDraw(ICartographyConverter converter, Color color)
        {
            using (Draw.ingame.WithLineWidth(3))
            {
                Draw.CircleXZ(converter.PointToWorld(Center.ToInt2()), RadiusInTiles, color);

                foreach (RandomMapGeneratorAreaTriangle triangle in AreaTriangles)
                {
                    triangle.DebugDraw(converter, color);
                }
            }
        }
        
        /// <summary>
        /// Tries random positions near the edge until the rolled count is placed, 10000 attempts
        /// are used up, or there are no edge tiles. A failed attempt keeps the same entity and only
        /// moves it; a new random blueprint is created only after a success.
        /// </summary>
        protected void PlaceRandomBuildingsAroundTheEdges(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat, MinMax range)
        {
            // The pool is built from the first caller's manifest and kept for all later calls. It
            // holds non-deprecated Experience blueprints (minus teleports), Effects blueprints and
            // Adventure blueprints, all included in the Development content profile. It must hold
            // at least one blueprint, since a random index into it is taken below.
            if (_allEffectAndExperienceTypes == null)
            {
                _allEffectAndExperienceTypes = new List<IMapEntityBlueprint>();
                _allEffectAndExperienceTypes.AddRange(levelEditorFacade.MapEntityManifest.GetAllBlueprints(MapEntityCategory.Experience)
                                                                       .Where(x => !x.HasComponentBlueprint<DeprecatedComponent>() && !x.HasComponentBlueprint<TeleportComponent>() && SongsOfConquest.Client.Settings.ContentProfileType.Development.IsIncludedInProfile(x.ContentProfile)).ToList());
                _allEffectAndExperienceTypes.AddRange(levelEditorFacade.MapEntityManifest.GetAllBlueprints(MapEntityCategory.Effects)
                                                                       .Where(x => !x.HasComponentBlueprint<DeprecatedComponent>() && SongsOfConquest.Client.Settings.ContentProfileType.Development.IsIncludedInProfile(x.ContentProfile)).ToList());
                _allEffectAndExperienceTypes.AddRange(levelEditorFacade.MapEntityManifest.GetAllBlueprints(MapEntityCategory.Adventure)
                                                                       .Where(x => !x.HasComponentBlueprint<DeprecatedComponent>() && SongsOfConquest.Client.Settings.ContentProfileType.Development.IsIncludedInProfile(x.ContentProfile)).ToList());
            }

            // The rolled value is floored, so a roll of 7.9 gives 7 placements.
            int placements = Mathf.FloorToInt(range.GetRandomValue());
            int actualPlacements = 0;

            int max = 10000;
            int current = 0;

            ILevelEditorMapEntity toPlace = levelEditorFacade.Create(new MapEntityFormat(0, 0, _allEffectAndExperienceTypes[Random.Range(0, _allEffectAndExperienceTypes.Count)].Id, null));

            while (actualPlacements < placements && current < max && EdgeTiles.Count > 0)
            {
                current++;
                
                // The candidate is an edge tile shifted by one random neighbour offset. The check
                // below keeps it only if it is still inside the area, so it ends up on the edge or
                // one step inward.
                toPlace.Position = EdgeTiles[Random.Range(0, EdgeTiles.Count)] + RelativeNeighbours[Random.Range(0, RelativeNeighbours.Length)];

                if (!AllTiles.Contains(toPlace.Position))
                {
                    continue;
                }

                if (mapCache.CanAdd(toPlace))
                {
                    mapFormat.Contents.MapEntities.Add(toPlace.Format);
                    // Registering in the cache makes later CanAdd calls see this entity's blocking
                    // points.
                    mapCache.Add(toPlace);

                    // In about a quarter of placements, an entity with blueprint 69 is added on
                    // the first unblocked neighbour in RelativeNeighbours order. When every
                    // neighbour is blocked, FirstOrDefault returns Vector2Int.zero, which is not
                    // an offset, so that case adds nothing.
                    if (Random.value < 0.25f)
                    {
                        Vector2Int removedDirection = RelativeNeighbours.FirstOrDefault(x => !mapCache.IsBlocked(toPlace.Position + x));
                        if (removedDirection != Vector2Int.zero)
                        {
                            Vector2Int toRemovePosition = toPlace.Position + removedDirection;
                            MapEntityFormat format = new MapEntityFormat((byte)toRemovePosition.x, (byte)toRemovePosition.y, 69, null);
                            mapFormat.Contents.MapEntities.Add(format);
                            mapCache.Add(levelEditorFacade.Create(format));
                        }
                    }

                    toPlace = levelEditorFacade.Create(new MapEntityFormat(0, 0, _allEffectAndExperienceTypes[Random.Range(0, _allEffectAndExperienceTypes.Count)].Id, null));
                    actualPlacements++;
                }
            }
        }

        /// <summary>
        /// Uses the same attempt loop as the edge placement, but candidates are any tile of
        /// AllTiles, with no shift and no extra entity.
        /// </summary>
        protected void PlaceRandomPickups(IMapEntityLevelEditorFacade levelEditorFacade, RandomMapGeneratorMapCache mapCache, MapFormat mapFormat, MinMax pickupRange)
        {
            if (_allPickupTypes == null)
            {
                // The pool is the non-deprecated Pickup blueprints in the Development profile plus
                // three blueprints fetched by id; like the other pool, it is filled once.
                _allPickupTypes = levelEditorFacade.MapEntityManifest.GetAllBlueprints(MapEntityCategory.Pickup)
                                                   .Where(x => !x.HasComponentBlueprint<DeprecatedComponent>() && SongsOfConquest.Client.Settings.ContentProfileType.Development.IsIncludedInProfile(x.ContentProfile)).ToList();

                _allPickupTypes.Add(levelEditorFacade.MapEntityManifest.GetBlueprint(218));
                _allPickupTypes.Add(levelEditorFacade.MapEntityManifest.GetBlueprint(221));
                _allPickupTypes.Add(levelEditorFacade.MapEntityManifest.GetBlueprint(222));
            }
            
            int placements = Mathf.FloorToInt(pickupRange.GetRandomValue());
            int actualPlacements = 0;

            int max = 10000;
            int current = 0;

            ILevelEditorMapEntity toPlace = levelEditorFacade.Create(new MapEntityFormat(0, 0, _allPickupTypes[Random.Range(0, _allPickupTypes.Count)].Id, null));

            while (actualPlacements < placements && current < max && AllTiles.Count > 0)
            {
                current++;

                toPlace.Position = AllTiles[Random.Range(0, AllTiles.Count)];
                
                if (mapCache.CanAdd(toPlace))
                {
                    mapFormat.Contents.MapEntities.Add(toPlace.Format);
                    
                    mapCache.Add(toPlace);

                    toPlace = levelEditorFacade.Create(new MapEntityFormat(0, 0, _allPickupTypes[Random.Range(0, _allPickupTypes.Count)].Id, null));

                    actualPlacements++;
                }
            }
        }

        /// <summary>
        /// Static pools shared by all areas; each stays null until its helper first runs.
        /// </summary>
        private static List<IMapEntityBlueprint> _allPickupTypes = null;
        private static List<IMapEntityBlueprint> _allEffectAndExperienceTypes = null;
    }
}
