/*
 * Repairs a loaded level in place. Run applies a fixed sequence of corrections when Initialize is
 * called and again on every map-load event. The steps work on two views of the level:
 * _facade.MapEntities holds the live editor entities, and _facade.Serialization.GetMap() holds the
 * raw arrays, metadata and component field strings. Each step counts what it changed and reports
 * the count through _log, the Unity console, or both. Because Run repeats on every load, each step
 * only changes data that still matches its faulty pattern, so a map that is already repaired
 * passes through unchanged.
 */
using System;
using System.Linq;
using Fennelia.Cartography;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Map;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class BandaidTool : IBandaidTool, IInitializable
    {
        private readonly ILevelEditorFacade _facade;
        private readonly ILog _log;

        public BandaidTool
        (
            ILevelEditorFacade facade,
            IToolbox toolbox,
            ILog log
        )
        {
            _facade = facade;
            _log = log;
        }

        public void Initialize()
        {
            // Subscribing before the first Run means a map that is already loaded is fixed now,
            // and each later load is fixed through HandleMapLoaded. Dispose removes the same
            // handler.
            _facade.Serialization.OnMapLoaded += HandleMapLoaded;
            Run();
        }

        public void Dispose()
        {
            _facade.Serialization.OnMapLoaded -= HandleMapLoaded;
        }

        public void Run()
        {
            // This runs first, so the duplicate pass and the decoration pass only see entities
            // whose origin lies on the map.
            RemoveMapEntitiesOutsideMap();
            RemoveDuplicateMapEntities();
            // This must come before RemoveBlockingDecorationsUnderMapEntities, which indexes
            // StandaloneDecorationsArray by tile and needs it to exist at full length.
            FixEmptyArrays();
            RemoveSeabed();
            FixTriggerNameChange();
            RemoveBlockingDecorationsUnderMapEntities();
            FixColorIndexColors();
            LogDeprecatedEntities(); //Log levels that use the deprecated entity, so that we can remove it later
            MarkAsNonRandomlyGenerated(); //We used to accidentally mark non-randomly generated levels as isRandomlyGenerate = True.
            FixFaultyForcedFactions(); //We know that levels that where randomised between the 27th of April and the 12th of May had forced factions set to -1. This crashes the client. We want that they do not crash the client, as well as not teleport the player to Arleon.
        }

        /// <summary>
        /// We know that levels that where randomised between the 27th of April and the 12th of May 
        /// had forced factions set to -1. This crashes the client. We want that they do not crash 
        /// the client, as well as not teleport the player to Arleon.
        /// </summary>
        private void FixFaultyForcedFactions()
        {
            foreach (var forcedFaction in _facade.Serialization.GetMap().Metadata.ForcedFactions)
            {
                // The stored index is cast to FactionTypes. An entry that is Invalid or not a
                // specific faction is replaced with a new reference to FactionTypes.Arleon. Team
                // is shown plus one, so team 0 is logged as Player 1.
                FactionTypes faction = (FactionTypes)forcedFaction.Faction.FactionIndex; 
                if (faction == FactionTypes.Invalid || faction.IsSpecificFaction() == false)
                {
                    forcedFaction.Faction = new Common.Gamestate.FactionReference(FactionTypes.Arleon);
                    var message = $"Player {forcedFaction.Team + 1} had a forced faction to: {faction}. Not allowed. Forcing faction to Arleon.";
                    _log.Warning(message, LogCategory.Faulty);
                }
            }
        }

        private void MarkAsNonRandomlyGenerated()
        {
            var map = _facade.Serialization.GetMap();
            // The flag is cleared on any map that has it set, with no other test, so no map leaves
            // Run marked as randomly generated.
            if (map.Metadata.IsRandomlyGenerated)
            {
                var message = $"Map loaded ({map.Metadata.Name}) was marked as Randomly Generated. This is obviously not the case. Reverting the mark.";
                _log.Warning(message, LogCategory.Faulty);
                map.Metadata.IsRandomlyGenerated = false;
            }
        }

        private void LogDeprecatedEntities()
        {
            foreach (var entity in _facade.MapEntities.All)
            {
                // Deprecated entities are only reported, not removed, so the warning comes back on
                // every load until someone replaces them.
                if (entity.Blueprint.EditorCategory == MapEntityEditorCategory.Deprecated)
                {
                    var message = $"Deprecated entity found at position:{entity.Position} with blueprint:{entity.Blueprint.NameKey}. It should be removed or replaced.";
                    _log.Warning(message, LogCategory.Faulty);
                    if(Application.isEditor) { Debug.LogWarning(message); }
                }
            }
        }

        private void FixColorIndexColors()
        {
            // Each fix edits the serialized component data as text. A field named "Color" that
            // names the old ColorIndex type gets the type name swapped and its number remapped.
            // The count is of fields fixed, not of replacements.
            int totalFaultyComponentsFixed = 0;
            foreach (var entity in _facade.Serialization.GetMap().Contents.MapEntities)
            {
                foreach (var component in entity.Components)
                {
                    if (component.Identifier.Contains("ColorIndexComponentOverridableData"))
                    {
                        // SingleOrDefault skips a component that has no matching field and throws
                        // if the component has more than one.
                        var faultyFieldData = component.Fields.SingleOrDefault(x => x.Identifier == "Color" && x.Value.Contains("SongsOfConquest.Common.Entities.Adventure.ColorIndex"));
                        if (faultyFieldData is not null)
                        {
                            //We need to replace the ColorIndex colors used with the correct values from TeamColors.
                            faultyFieldData.Value = faultyFieldData.Value.Replace("SongsOfConquest.Common.Entities.Adventure.ColorIndex", "SongsOfConquest.Common.TeamColor");
                            for (int i = 0; i < 8; i++) //ColorIndex old enum length was 8, so we just go though each of the 8
                            {
                                if (faultyFieldData.Value.Contains($":{i}}}")) //Look for each one, and replace it with the correct corresponding value. 
                                {
                                    int newValue;
                                    // Every index except ColorIndex.Gray moves up by one. For
                                    // example, an old value 5 is written as 6, unless 5 is the
                                    // Gray index, which takes TeamColor.Gray's value instead.
                                    if (i == (int)ColorIndex.Gray)
                                    {
                                        newValue = (int)TeamColor.Gray;
                                    }
                                    else
                                    {
                                        newValue = i + 1; //Remember when we cut off the Spooky color from TeamColor? Now just ofset it by one now.
                                    }

                                    faultyFieldData.Value = faultyFieldData.Value.Replace($":{i}}}", $":{newValue}}}");
                                    // Stopping at the first match keeps a value from being shifted
                                    // twice. If ":1}" became ":2}" and the loop went on, i = 2
                                    // would match it again and turn it into ":3}". This assumes
                                    // neither 1 nor 2 is the Gray index.
                                    break;
                                }
                            }
                            totalFaultyComponentsFixed++;
                        }
                    }
                }
            }

            if (totalFaultyComponentsFixed > 0) {
                string message = $"Bandaid tool fixed {totalFaultyComponentsFixed} faulty colors in color components/teleports. Please save this level again to remove this message";
                if(Application.isEditor) { Debug.LogWarning(message); }
                _log.Info(message, LogCategory.Faulty);
            }
        }

        private void RemoveMapEntitiesOutsideMap()
        {
            var totalRemoved = 0;
            var map = _facade.Serialization.GetMap();
            // ToArray takes a snapshot, so each Remove does not alter the collection being
            // enumerated. Only the entity's Position is tested here.
            foreach(var entity in _facade.MapEntities.All.ToArray()) {
                if(map.IsPointWithinMap(entity.Position) == false) {
                    _facade.MapEntities.Remove(entity.Id);
                    totalRemoved++;
                }
            }

            if (totalRemoved > 0) {
                string message = $"Bandaid removed {totalRemoved} map entities whose positions where outside the map";
                if(Application.isEditor) { Debug.LogWarning(message); }
                _log.Info(message, LogCategory.Faulty);
            }
        }

        private void RemoveBlockingDecorationsUnderMapEntities()
        {
            var totalRemoved = 0;
            var map = _facade.Serialization.GetMap();
            foreach (var entity in _facade.MapEntities.All)
            {
                // Entities whose blueprint allows drawing over decorations are skipped. For the
                // rest, each blocking tile (entity position plus offset) that holds either kind of
                // decoration is cleared.
                if(entity.Blueprint.AllowToBeDrawnOnTopOfDecorations == false) {
                    foreach (var offset in entity.GetLocalBlockingPoints()) {
                        var point = entity.Position + offset; 
                        // Blocking points outside the map are skipped. Only the entity
                        // origin was checked earlier.
                        if (map.IsPointWithinMap(point) == false) {
                            continue;
                        }
                        var index = map.PointToIndex(point);
            
                        byte decoration = map.Contents.DecorationsArray[index];
                        byte standaloneDecoration = map.Contents.StandaloneDecorationsArray[index];

                        // Both layers are redrawn with value 0 when either one is non-zero. The
                        // count goes up once per tile, not once per layer.
                        if(decoration != 0 || standaloneDecoration != 0) {
                            _facade.Render.DrawDecoration(point, 0, 1, false);
                            _facade.Render.DrawStandaloneDecoration(point, 0, 1, false);
                            totalRemoved++;
                        }
                    }
                }
            }

            if (totalRemoved > 0) {
                string message = $"Bandaid fixed {totalRemoved} potentially blocking positions underneath entities";
                if(Application.isEditor) { Debug.LogWarning(message); }
                _log.Info(message, LogCategory.Faulty);
            }
        }

        private void FixTriggerNameChange()
        {
            int totalFaultyComponentsFixed = 0;
            foreach(var entity in _facade.Serialization.GetMap().Contents.MapEntities) 
            {
                foreach(var component in entity.Components) 
                {
                    foreach (var field in component.Fields)
                    {
                        // The old type name is matched as a substring in any field of any
                        // component. Replace rewrites every occurrence, but the field is counted
                        // once.
                        if(field.Value.Contains("Adventure.AreaTriggerData")) 
                        {
                            field.Value = field.Value.Replace("Adventure.AreaTriggerData", "Adventure.TriggerData");
                            totalFaultyComponentsFixed++;
                        }
                    }
                }
            }

            if (totalFaultyComponentsFixed > 0) {
                string message = $"Bandaid renamed {totalFaultyComponentsFixed} instances of AreaTriggerData->TriggerData";
                if(Application.isEditor) { Debug.LogWarning(message); }
                _log.Info(message, LogCategory.Faulty);
            }
        }

        private void FixEmptyArrays()
        {
            var map = _facade.Serialization.GetMap();
            // For example, a 128 x 96 map needs arrays of 12288 bytes for every layer below.
            int totalSize = map.Metadata.Size.x * map.Metadata.Size.y;
            
            //Effects:
            if(map.Contents.EffectsArray is null || map.Contents.EffectsArray.Length != totalSize) {
                map.Contents.EffectsArray = new byte[totalSize];
                Debug.Log($"Bandaid fixed empty effects array");
            }

            //Water:
            if(map.Contents.WaterArray is null || map.Contents.WaterArray.Length != totalSize) {
                map.Contents.WaterArray = new byte[totalSize];
                Debug.Log($"Bandaid fixed empty water array");
            }

            //Standalone decorations:
            if(map.Contents.StandaloneDecorationsArray is null || map.Contents.StandaloneDecorationsArray.Length != totalSize) {
                map.Contents.StandaloneDecorationsArray = new byte[totalSize];
                Debug.Log($"Bandaid fixed empty standalone decoration array");
            }

            //Variations:
            if(map.Contents.VariationsArray is null || map.Contents.VariationsArray.Length != totalSize) {
                map.Contents.VariationsArray = new byte[totalSize];
                Debug.Log($"Bandaid fixed empty variations array");
            }

            //Bridges:
            if (map.Contents.BridgesArray is null || map.Contents.BridgesArray.Length != totalSize)
            {
                map.Contents.BridgesArray = new byte[totalSize];
                Debug.Log($"Bandaid fixed empty bridges array");
            }
        }

        private void RemoveDuplicateMapEntities()
        {
            // Distinct with the position comparer keeps the first entity at each tile. Except,
            // using the entities' default equality, then removes those kept entities from the full
            // list. What remains is every later entity that shares a tile with an earlier one, so
            // three entities at (4,7) yield two removals. ToList fixes the result before any
            // Remove runs.
            var duplicates = _facade.MapEntities.All
                .Except(_facade.MapEntities.All.Distinct(new DistinctMapEntityComparer()))
                .ToList();

            var totalRemoved = 0;
            foreach (var duplicate in duplicates)
            {
                _facade.MapEntities.Remove(duplicate.Id);
                totalRemoved++;
            }

            if (totalRemoved > 0) {
                string message = $"Bandaid removed {totalRemoved} duplicate map entities";
                if(Application.isEditor) { Debug.LogWarning(message); }
                _log.Warning(message, LogCategory.Faulty);
            }
        }

        /// <summary>
        /// Two entities count as equal when their x and y match, whatever their blueprint or id.
        /// </summary>
        private class DistinctMapEntityComparer : System.Collections.Generic.IEqualityComparer<ILevelEditorMapEntity>
        {
            public bool Equals(ILevelEditorMapEntity a, ILevelEditorMapEntity b)
            {
                if (a.Position.x == b.Position.x)
                {
                    if(a.Position.y == b.Position.y) {
                        return true;
                    }
                }
                return false;
            }
        
            public int GetHashCode(ILevelEditorMapEntity obj)
            {
                // Equal positions always give equal hashes, as Equals requires. Swapped
                // coordinates collide: (3,5) and (5,3) both hash to 3 ^ 5 = 6. Equals then tells
                // them apart.
                return obj.Position.x.GetHashCode() ^ obj.Position.y.GetHashCode();
            }
        }

        private void RemoveSeabed()
        {
            var map = _facade.Serialization.GetMap();
            int totalConverted = 0;
            for (int i = 0; i < map.Contents.TypesArray.Length; i++)
            {
                // Every tile with type byte 0 is rewritten directly in TypesArray; the log calls
                // these seabed tiles. This step reports only to the Unity console, not to _log.
                if (map.Contents.TypesArray[i] == 0)
                {
                    map.Contents.TypesArray[i] = (byte)TypesChangeableByLevelEditing.Arid;
                    totalConverted++;
                }
            }

            if (totalConverted > 0) {
                Debug.Log($"Bandaid changed {totalConverted} seabed tiles to arid");
            }
        }

        /// <summary>
        /// The payload is ignored; Run reads the map back through _facade.Serialization.
        /// </summary>
        private void HandleMapLoaded(MapSerializationPayload map)
        {
            Run();
        }
    }
}
