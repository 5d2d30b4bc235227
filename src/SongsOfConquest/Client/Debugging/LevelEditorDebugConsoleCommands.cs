/*
 * Console commands prefixed "editor-" that inspect or edit the map open in the level editor. Most
 * editing commands follow one pattern. Each fetches the map from the serialization facade, mutates
 * it in place, and reloads it with the current level type and internal flag so the editor rebuilds
 * from the changed data. ClampStackSizes instead rewrites each spawnpoint entity's override data
 * and does not reload. The counting and info commands only read. The component keeps itself alive
 * across scene loads.
 */
using QFSW.QC;
using SongsOfConquest.Common;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Gamestate.Unit;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using SongsOfConquest.LevelEditor;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fennelia.Cartography.Rendering;
using Unity.Mathematics;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.Client.Debugging
{
    [CommandPrefix("editor-")]
    public class LevelEditorDebugConsoleCommands : MonoBehaviour
    {
        [Inject] private ILevelEditorFacade _facade;
        [Inject] private IWielderLookup _wielderLookup;
        [Inject] private IObjectSerializer _objectSerializer;
        [Inject] private ITroopLookup _troopLookup;
        [Inject] private ILocalizationHandler _localization;

        private void Start()
        {
            // Keeps this object, and with it these commands and their injected references, across
            // scene loads.
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Appends lose conditions to those already defined. For each team from 0 to 7, it adds one
        /// AllCommandersDefeated condition for every commander definition except "None" and
        /// "Random". With 20 usable commanders that adds 160 conditions.
        /// </summary>
        private void SetSuddenDeath()
        {
            MapFormat map = _facade.Serialization.GetMap();
            
            System.Collections.Generic.List<MapFormat.AdventureMapMetadata.LoseCondition> conditions = new();

            conditions.AddRange(map.Metadata.LoseConditionDefinitions);

            for (int i = 0; i < 8; i++)
            {
                foreach (ICommanderDefinition unitDef in _wielderLookup.GetAll(true))
                {
                    if (unitDef.UniqueName == "None" ||
                        unitDef.UniqueName == "Random")
                    {
                        continue;
                    }

                    conditions.Add(new MapFormat.AdventureMapMetadata.LoseCondition
                    {
                        Commander = new CommanderReference(unitDef.UniqueName),
                        Team = i,
                        Type = LoseConditionType.AllCommandersDefeated,
                    });
                }
            }

            // The array is replaced as a whole, with existing conditions first. The reload then
            // rebuilds the editor from the modified map.
            map.Metadata.LoseConditionDefinitions = conditions.ToArray();
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Lowers the entire terrain in the level editor with X amount of steps")]
        private void LowerTerrain(int steps)
        {
            MapFormat map = _facade.Serialization.GetMap();
            for (int i = 0; i < map.Contents.ElevationsArray.Length; i++)
            {
                int elevation = map.Contents.ElevationsArray[i];
                // The subtraction happens in int before the clamp, so a negative result is stored
                // as 0 rather than wrapping in the byte cast. For example, elevation 1 lowered by
                // 3 steps gives -2, which is stored as 0.
                map.Contents.ElevationsArray[i] = (byte)Mathf.Max(0, elevation - steps);
            }

            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Lowers the entire terrain in the level editor with one")]
        private void LowerTerrain()
        {
            this.LowerTerrain(1);
        }


        [CommandDescription("Heighten the entire terrain in the level editor with X amount of steps")]
        private void HeightenTerrain(int steps)
        {
            MapFormat map = _facade.Serialization.GetMap();
            for (int i = 0; i < map.Contents.ElevationsArray.Length; i++)
            {
                int elevation = map.Contents.ElevationsArray[i];
                // Capped at 8 before the byte cast. For example, elevation 7 raised by 3 steps
                // gives 10, which is stored as 8.
                map.Contents.ElevationsArray[i] = (byte)Mathf.Min(8, elevation + steps);
            }

            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Heighten the entire terrain in the level editor with one step")]
        private void HeightenTerrain()
        {
            this.HeightenTerrain(1);
        }

        [CommandDescription("Displays information about the current map")]
        private string Info()
        {
            // Reports only the map size.
            return $"The current map is {_facade.Serialization.GetMap().Metadata.Size}";
        }

        [CommandDescription("Resizes the map to given width and height. (Maximum size is 255x255)")]
        private void Crop(int x, int y, int width, int height)
        {
            MapFormat map = _facade.Serialization.GetMap();
            // Every argument is narrowed to byte before the crop, which matches the 255 limit in
            // the description. A width of 300 reaches the crop as 44.
            MapFormatExtensions.Crop(map, (byte)x, (byte)y, (byte)width, (byte)height);
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Adds given number of tiles around the edges of the map")]
        private void Padding(int value)
        {
            MapFormat map = _facade.Serialization.GetMap();
            MapFormatExtensions.Padding(map, value);
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Sets a maps seed offset")]
        private void SetSeedOffset(int x, int y)
        {
            MapFormat map = _facade.Serialization.GetMap();
            map.Metadata.SeedOffset = new Vector2Int(x, y);
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Sets a maps seed offset")]
        private void SetSeedOffset(int x)
        {
            MapFormat map = _facade.Serialization.GetMap();
            // This single-value overload uses the same offset on both axes.
            map.Metadata.SeedOffset = new Vector2Int(x, x);
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
        }

        [CommandDescription("Prints a maps seed offset")]
        private string SetSeedOffset()
        {
            MapFormat map = _facade.Serialization.GetMap();
            return $"Seed Offset: {map.Metadata.SeedOffset}";
        }

        [CommandDescription("Remove blockers on top and under roads")]
        private string RemoveUnderRoads()
        {
            // Counts only tiles where a road coincides with at least one non-zero decoration
            // layer. A road tile with decoration 3 and standalone decoration 0 counts once, and
            // both layers are then set to 0.
            int count = 0;
            MapFormat map = _facade.Serialization.GetMap();
            // Road indices are used to index both decoration arrays, so all three arrays must
            // share one per-tile length.
            for (int i = 0; i < map.Contents.RoadsArray.Length; i++)
            {
                if (map.Contents.RoadsArray[i] == default)
                {
                    continue; // no road on this block
                }

                byte value = map.Contents.DecorationsArray[i];
                byte standValue = map.Contents.StandaloneDecorationsArray[i];

                if (value == 0 && standValue == 0)
                {
                    continue; // there are no blockers here
                }

                count++;
                map.Contents.DecorationsArray[i] = 0;
                map.Contents.StandaloneDecorationsArray[i] = 0;
            }

            // Reloads even when count is 0.
            _facade.Serialization.LoadLevel(map, _facade.Serialization.CurrentLevelType, _facade.Serialization.IsCurrentLevelInternal);
            return $"Fixed {count} blocking positions underneath roads";
        }

        [CommandDescription("Clamp all Wielder spawnpoint's stack sizes to unit definition max")]
        private string ClampStackSizes()
        {
            // Works on entity data directly rather than on the map format, so no level reload
            // follows.
            int count = 0;
            foreach (ILevelEditorMapEntity levelEditorMapEntity in this._facade.MapEntities.All)
            {
                CommanderSpawnpointComponent spMonoBlueprint = levelEditorMapEntity.Blueprint.GetComponentBlueprint<CommanderSpawnpointComponent>();

                if (spMonoBlueprint == null)
                {
                    continue; // not wielder SP
                }

                // Builds fresh overridable data from the blueprint, then fills it with this
                // entity's stored overrides, so the army examined below is the one this entity
                // actually uses.
                CommanderSpawnpointComponentOverridableData wielderSp = spMonoBlueprint.CreateOverridableData() as CommanderSpawnpointComponentOverridableData;
                levelEditorMapEntity.Format.PopulateOverridableData(_objectSerializer, wielderSp);

                // Rebuilt in the original order, one output entry per input entry.
                System.Collections.Generic.List<TroopReference> fixedUnits = new List<TroopReference>(wielderSp.StartingArmy.Count);
                foreach (TroopReference entry in wielderSp.StartingArmy)
                {
                    IUnitDefinition troopDef = _troopLookup.GetDefinition(entry);

                    // Entries already within 1 to MaxTroopSize are kept unchanged and are not
                    // counted.
                    if (entry.Size > 0 && entry.Size <= troopDef.Stats.MaxTroopSize.GetValue())
                    {
                        fixedUnits.Add(entry);
                        continue;
                    }
                    
                    // Out-of-range sizes are clamped into 1 to max and counted. With a max of 50,
                    // size 0 becomes 1 and size 80 becomes 50.
                    fixedUnits.Add(new TroopReference(entry, Mathf.Clamp(entry.Size, 1, troopDef.Stats.MaxTroopSize.GetValue())));
                    count++;
                }
                wielderSp.StartingArmy = fixedUnits;

                // The data is written back for every spawnpoint entity, including those where
                // nothing was clamped.
                levelEditorMapEntity.Format.OverrideDataWithComponent(_objectSerializer, wielderSp);
            }
            return $"Clamped {count} Wielder spawnpoint's stack's sizes";
        }

        [CommandDescription("Enables automatic camera panning at given speeds")]
        private void AutoPan(float x = 0, float y = 0)
        {
            // Sets a static field, so it affects the camera controller class as a whole. Calling
            // without arguments sets both speeds to zero.
            LevelEditorCameraController.FixedPanning = new float2(x, y);
        }

        [CommandDescription("Enables or disables billboarding all together")]
        private void ToggleBillboarding()
        {
            // Flips a static renderer flag, so each call toggles the setting for all rendering.
            CartographyRenderer.TurnOffAllBillboarding = !CartographyRenderer.TurnOffAllBillboarding;
        }

        [CommandDescription("Counts all entities on the map")]
        private string CountEntities()
        {
            var map = this._facade.Serialization.GetMap();
            var allEntities = this._facade.MapEntities.All;

            // The total leaves out the member, radius and hidden-group categories listed here.
            // This total is the denominator of every percentage below.
            var totalCount = allEntities.Count(x =>
                x.Blueprint.Category != MapEntityCategory.HiddenGroupMember &&
                x.Blueprint.Category != MapEntityCategory.ResourceGeneratorComponentMember &&
                x.Blueprint.Category != MapEntityCategory.ArchitectureComponentMember &&
                x.Blueprint.Category != MapEntityCategory.ArchitectureSettlementMember &&
                x.Blueprint.Category != MapEntityCategory.SettlementComponentMember &&
                x.Blueprint.Category != MapEntityCategory.AuraableComponentMember &&
                x.Blueprint.Category != MapEntityCategory.HostilesGuardComponentMember &&
                x.Blueprint.Category != MapEntityCategory.HostilesGroupMember &&
                x.Blueprint.Category != MapEntityCategory.AurasRadius &&
                x.Blueprint.Category != MapEntityCategory.StructureMember
            
            );

            // Counts tiles with no decoration of either kind and no water. The count is kept as a
            // float so that the coverage divisions yield fractions.
            var totalTiles = 0f;
            for (int i = 0; i < map.Contents.DecorationsArray.Length; i++)
            {
                if (map.Contents.DecorationsArray[i] > 0 || map.Contents.StandaloneDecorationsArray[i] > 0)
                {
                    continue;
                }

                if (map.Contents.WaterArray[i] > 0)
                {
                    continue;
                }
                
                totalTiles++;
            }
            
            var playerCount = map.Metadata.GetTotalPlayerCount();
            
            // Reports a category's count, its share of the total, its count per player and its
            // coverage of open tiles. For example, 12 pickups among 200 counted entities on 4000
            // open tiles gives a 6.00% share and 0.30% coverage. When the total is 0 the share is
            // NaN, because the division is in float.
            string GetValueOfCategory(MapEntityCategory category)
            {
                var filteredCount = allEntities.Count(x => x.Blueprint.Category == category);
                var percentage = filteredCount / (float)totalCount;

                return $"{filteredCount} ({percentage:P2}, {filteredCount / playerCount}pp, {filteredCount / totalTiles:P2} coverage)";
            }

            var output = new StringBuilder();
            // The header counts players again and shows only the map's x size.
            output.AppendLine($"=== {_localization.TryGetText(map.Metadata.Name, map.Metadata.Name)} ({map.Metadata.GetTotalPlayerCount()} players, size {map.Metadata.Size.x}, {totalTiles} tiles) ===");
            output.AppendLine($"Pickups: {GetValueOfCategory(MapEntityCategory.Pickups)}");
            output.AppendLine($"Effects: {GetValueOfCategory(MapEntityCategory.AdventureMapInteraction)}");
            output.AppendLine($"Artifacts: {GetValueOfCategory(MapEntityCategory.Artifact)}");
            output.AppendLine($"Experience: {GetValueOfCategory(MapEntityCategory.Experience)}");
            output.AppendLine($"Hostiles: {GetValueOfCategory(MapEntityCategory.Hostiles)}");
            output.AppendLine($"Settlements: {GetValueOfCategory(MapEntityCategory.Settlement)}");
            output.AppendLine($"Towns: {GetValueOfCategory(MapEntityCategory.Towns)}");
            output.AppendLine($"Dwellings: {GetValueOfCategory(MapEntityCategory.Dwelling)}");
            output.AppendLine($"Resource Generators: {GetValueOfCategory(MapEntityCategory.ResourceGenerator)}");
            output.AppendLine($"Total: {totalCount}, coverage: {totalCount / totalTiles:P2}, {totalCount / playerCount}pp");
            return output.ToString();
        }
        
        [CommandDescription("Counts the tiles containing bridges")]
        private string CountBridges()
        {
            var map = this._facade.Serialization.GetMap();
            // Each tile whose bridge entry differs from the default counts once, whatever bridge
            // it holds.
            var bridgeCount = map.Contents.BridgesArray.Count(t => t != default);
            
            return $"Found {bridgeCount} tiles containing bridges";
        }
    }
}
