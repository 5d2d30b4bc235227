/*
 * Repairs a loaded map in place before use: every per-tile byte layer is resized to width times
 * height, and null lists and arrays in the contents and metadata are replaced with empty ones, or
 * with a single None tag for the tags. The name of each repaired field is collected, and with
 * logging on, one line lists them all. Fields that are already valid are kept as the same objects,
 * so a second call on the same map changes nothing.
 */
using System;
using System.Collections.Generic;
using SongsOfConquest.Common.Adventure;
using UnityEngine;

namespace SongsOfConquest.Common.Map
{
    /// <summary>
    /// Gives every tile layer one entry per tile (older maps lack the newer layers), and every
    /// per-team list of the metadata a value, so the editor and the game can read any map.
    /// </summary>
    public class MapCompatibilityManager : IMapCompatibilityManager
    {
        public void EnsureCompatibility(MapFormat map, bool logChanges)
        {
            // A null map is ignored without any message.
            if (map == null)
            {
                return;
            }

            List<string> fixes = new List<string>();
            // Metadata is read without a check and must exist; e.g. a 64 by 48 map gives 3072
            // entries per layer.
            int tileCount = map.Metadata.Size.x * map.Metadata.Size.y;
            // Missing contents are created and stored on the map so the layer repairs below have
            // an object to write to.
            MapFormat.MapContents contents = map.Contents ??= new MapFormat.MapContents();

            contents.TypesArray = FitLayer(contents.TypesArray, tileCount, nameof(contents.TypesArray), fixes);
            contents.CustomTypesArray = FitLayer(contents.CustomTypesArray, tileCount, nameof(contents.CustomTypesArray), fixes);
            contents.ThemesArray = FitLayer(contents.ThemesArray, tileCount, nameof(contents.ThemesArray), fixes);
            contents.ElevationsArray = FitLayer(contents.ElevationsArray, tileCount, nameof(contents.ElevationsArray), fixes);
            contents.DecorationsArray = FitLayer(contents.DecorationsArray, tileCount, nameof(contents.DecorationsArray), fixes);
            contents.EffectsArray = FitLayer(contents.EffectsArray, tileCount, nameof(contents.EffectsArray), fixes);
            contents.StandaloneDecorationsArray = FitLayer(contents.StandaloneDecorationsArray, tileCount, nameof(contents.StandaloneDecorationsArray), fixes);
            contents.RoadsArray = FitLayer(contents.RoadsArray, tileCount, nameof(contents.RoadsArray), fixes);
            contents.BridgesArray = FitLayer(contents.BridgesArray, tileCount, nameof(contents.BridgesArray), fixes);
            contents.WaterArray = FitLayer(contents.WaterArray, tileCount, nameof(contents.WaterArray), fixes);
            contents.VariationsArray = FitLayer(contents.VariationsArray, tileCount, nameof(contents.VariationsArray), fixes);

            if (contents.MapEntities == null)
            {
                contents.MapEntities = new List<MapEntityFormat>();
                fixes.Add(nameof(contents.MapEntities));
            }

            MapFormat.AdventureMapMetadata metadata = map.Metadata;

            // An empty tag array counts as missing too, unlike the other metadata arrays, which
            // are replaced only when null.
            if (metadata.MapTags == null || metadata.MapTags.Length == 0)
            {
                metadata.MapTags = new[] { Server.Adventure.Map.Provider.MapTag.None };
                fixes.Add(nameof(metadata.MapTags));
            }

            // Each Fill keeps an existing array even when it is empty or short, replacing only
            // null with an empty array.
            metadata.WinConditions = Fill(metadata.WinConditions, nameof(metadata.WinConditions), fixes);
            metadata.LoseConditionDefinitions = Fill(metadata.LoseConditionDefinitions, nameof(metadata.LoseConditionDefinitions), fixes);
            metadata.CommanderLevelLimits = Fill(metadata.CommanderLevelLimits, nameof(metadata.CommanderLevelLimits), fixes);
            metadata.CommanderCountLimits = Fill(metadata.CommanderCountLimits, nameof(metadata.CommanderCountLimits), fixes);
            metadata.CommanderReviveLimits = Fill(metadata.CommanderReviveLimits, nameof(metadata.CommanderReviveLimits), fixes);
            metadata.ForcedFactions = Fill(metadata.ForcedFactions, nameof(metadata.ForcedFactions), fixes);
            metadata.ForcedTeamColors = Fill(metadata.ForcedTeamColors, nameof(metadata.ForcedTeamColors), fixes);
            metadata.ForcedNames = Fill(metadata.ForcedNames, nameof(metadata.ForcedNames), fixes);
            metadata.ForcedAis = Fill(metadata.ForcedAis, nameof(metadata.ForcedAis), fixes);
            metadata.ForcedPartnerships = Fill(metadata.ForcedPartnerships, nameof(metadata.ForcedPartnerships), fixes);
            metadata.BannedBuildings = Fill(metadata.BannedBuildings, nameof(metadata.BannedBuildings), fixes);
            metadata.BannedCommanders = Fill(metadata.BannedCommanders, nameof(metadata.BannedCommanders), fixes);
            metadata.BannedResearch = Fill(metadata.BannedResearch, nameof(metadata.BannedResearch), fixes);
            metadata.BannedSkills = Fill(metadata.BannedSkills, nameof(metadata.BannedSkills), fixes);
            metadata.TeamStartingWielders = Fill(metadata.TeamStartingWielders, nameof(metadata.TeamStartingWielders), fixes);

            if (metadata.CustomRandomEvents == null)
            {
                metadata.CustomRandomEvents = new List<RandomEventDefinitionData>();
                fixes.Add(nameof(metadata.CustomRandomEvents));
            }

            // Repairs are applied whether or not logging is on; the flag controls only the
            // message.
            if (logChanges && fixes.Count > 0)
            {
                Debug.Log($"Map '{metadata.Name}' was made compatible: {string.Join(", ", fixes)}");
            }
        }

        /// <summary>
        /// A missing layer becomes zeros; a layer of the wrong length keeps what fits.
        /// </summary>
        private static byte[] FitLayer(byte[] layer, int tileCount, string name, List<string> fixes)
        {
            if (layer != null && layer.Length == tileCount)
            {
                return layer;
            }

            // A wrong-length layer always gets a new array; e.g. 100 bytes for 120 tiles keeps all
            // 100 and pads 20 zeros, while 150 bytes keeps the first 120.
            byte[] fitted = new byte[tileCount];

            if (layer != null)
            {
                // The copy goes by flat index, not by row and column, so each kept byte stays at
                // the same position in the flat array.
                Array.Copy(layer, fitted, Math.Min(layer.Length, tileCount));
            }

            fixes.Add(name);
            return fitted;
        }

        private static T[] Fill<T>(T[] array, string name, List<string> fixes)
        {
            if (array != null)
            {
                return array;
            }

            fixes.Add(name);
            // Array.Empty gives a shared empty instance, so repaired fields of the same element
            // type share one array.
            return Array.Empty<T>();
        }
    }
}
