/*
 * A Unity asset that holds the sprites the map editor's tool panels show, with one serializable
 * set per kind of content. Each set turns an integer code, or an enum value for entity categories,
 * into one of its inspector-assigned sprites through a switch. Codes that no case names fall back
 * to the set's missing sprite, but an unknown entity category throws. Most sets start at code 1,
 * which leaves 0 on the fallback. Themes start at 0 and log a warning before falling back.
 */
using Minimap;
using SongsOfConquest.Client.MenuNS;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Rendering;
using System;
using UnityEngine;
using UnityEngine.UI;

namespace SongsOfConquest.LevelEditor
{
    #region MapEditorToolPanelCollection
    /// <summary>
    /// Registers a create-asset menu entry with a default file name so the collection can be made
    /// as an asset in the project.
    /// </summary>
    [CreateAssetMenu(menuName = "Commanders/Tool Panel Collection (Map Editor)", fileName = "MapEditorToolPanelCollection")]
    public class MapEditorToolPanelCollection : ScriptableObject
    {
        /// <summary>
        /// Public fields let callers reach each set directly, for example
        /// collection.roads.GetSprite(2) for the cobblestone sprite.
        /// </summary>
        public MapEntityCategory mapEntityCategory;
        public Water water;
        public Themes themes;
        public Decorations decorations;
        public StandaloneDecorations standaloneDecorations;
        public Effects effects;
        public Types types;
        public CustomTypes customTypes;
        public Roads roads;
        public Bridges bridges;

        /// <summary>
        /// Water codes are 1 shallow, 2 deep and 3 edge. Code 0, negative codes and anything above
        /// 3 return the missing sprite.
        /// </summary>
        [Serializable]
        public class Water
        {
            /// <summary>
            /// The fallback sprite; if it is left unassigned in the inspector, unmatched codes
            /// return null.
            /// </summary>
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _shallow;
            [SerializeField] private Sprite _deep;
            [SerializeField] private Sprite _edge;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _shallow;
                    case 2: return _deep;
                    case 3: return _edge;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Theme codes are zero-based, unlike the other int sets: codes 0 to 3 pick the four
        /// faction sprites.
        /// </summary>
        [Serializable]
        public class Themes
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _arleon;
            [SerializeField] private Sprite _loth;
            [SerializeField] private Sprite _barya;
            [SerializeField] private Sprite _rana;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 0: return _arleon;
                    case 1: return _loth;
                    case 2: return _barya;
                    case 3: return _rana;
                    default:
                        // The warning adds 1 to the zero-based code before converting it to a
                        // faction, so code 4 is reported as whatever GetFactionTypeFromIndex
                        // returns for 5. The missing sprite is returned after logging, so an
                        // unmatched theme still gets an icon.
                        Debug.LogWarning($"[{nameof(MapEditorToolPanelCollection)}] Sprite missing for faction theme {(value + 1).GetFactionTypeFromIndex()}. Needs to be added in script.");
                        return _missing;
                }
            }
        }

        /// <summary>
        /// Decoration codes run from 1 to 8, in the order the fields are declared. Code 0 and
        /// anything outside that range return the missing sprite.
        /// </summary>
        [Serializable]
        public class Decorations
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _aridTrees;
            [SerializeField] private Sprite _temperateTrees;
            [SerializeField] private Sprite _mountains;
            [SerializeField] private Sprite _blockers;
            [SerializeField] private Sprite _lights;
            [SerializeField] private Sprite _walls;
            [SerializeField] private Sprite _deforestation;
            /// <summary>
            /// This farmland sprite is separate from the one in StandaloneDecorations, so each set
            /// needs its own assignment.
            /// </summary>
            [SerializeField] private Sprite _farmland;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _aridTrees;
                    case 2: return _temperateTrees;
                    case 3: return _mountains;
                    case 4: return _blockers;
                    case 5: return _lights;
                    case 6: return _walls;
                    case 7: return _deforestation;
                    case 8: return _farmland;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Standalone decoration codes run from 1 to 13, one per field after _missing, in
        /// declaration order.
        /// </summary>
        [Serializable]
        public class StandaloneDecorations
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _fayeForest;
            [SerializeField] private Sprite _deadBodies;
            [SerializeField] private Sprite _bones;
            [SerializeField] private Sprite _palisades;
            [SerializeField] private Sprite _tombstones;
            [SerializeField] private Sprite _farmland;
            [SerializeField] private Sprite _armyDebris;
            [SerializeField] private Sprite _campFire;
            [SerializeField] private Sprite _winterTheme;
            [SerializeField] private Sprite _dragonBones;
            [SerializeField] private Sprite _excavation;
            [SerializeField] private Sprite _hunting;
            [SerializeField] private Sprite _fishing;

            /// <summary>
            /// A code added beyond 13 needs both a new field and a new case; without the case it
            /// silently shows the missing sprite.
            /// </summary>
            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _fayeForest;
                    case 2: return _deadBodies;
                    case 3: return _bones;
                    case 4: return _palisades;
                    case 5: return _tombstones;
                    case 6: return _farmland;
                    case 7: return _armyDebris;
                    case 8: return _campFire;
                    case 9: return _winterTheme;
                    case 10: return _dragonBones;
                    case 11: return _excavation;
                    case 12: return _hunting;
                    case 13: return _fishing;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Effect codes run from 1 to 6. For example, code 3 returns the fog sprite and code 7
        /// returns the missing sprite.
        /// </summary>
        [Serializable]
        public class Effects
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _fireFlies;
            [SerializeField] private Sprite _burnMarks;
            [SerializeField] private Sprite _fog;
            [SerializeField] private Sprite _smokePillars;
            [SerializeField] private Sprite _wildFires;
            [SerializeField] private Sprite _lightRays;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _fireFlies;
                    case 2: return _burnMarks;
                    case 3: return _fog;
                    case 4: return _smokePillars;
                    case 5: return _wildFires;
                    case 6: return _lightRays;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Terrain type codes run from 1 to 5, from arid through special. Code 0 gives the missing
        /// sprite.
        /// </summary>
        [Serializable]
        public class Types
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _arid;
            [SerializeField] private Sprite _dry;
            [SerializeField] private Sprite _temperate;
            [SerializeField] private Sprite _wet;
            [SerializeField] private Sprite _special;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _arid;
                    case 2: return _dry;
                    case 3: return _temperate;
                    case 4: return _wet;
                    case 5: return _special;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Custom terrain codes are 1 lava, 2 town square and 3 chasm. Other codes return the
        /// missing sprite.
        /// </summary>
        [Serializable]
        public class CustomTypes
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _lava;
            [SerializeField] private Sprite _townsquare;
            [SerializeField] private Sprite _chasm;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _lava;
                    case 2: return _townsquare;
                    case 3: return _chasm;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Road codes are 1 dirt and 2 cobblestone. Other codes return the missing sprite.
        /// </summary>
        [Serializable]
        public class Roads
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _dirt;
            [SerializeField] private Sprite _cobblestone;

            public Sprite GetSprite(int value)
            {
                switch (value)
                {
                    case 1: return _dirt;
                    case 2: return _cobblestone;
                    default: return _missing;
                }
            }
        }

        /// <summary>
        /// Bridge codes are 1 stone and 2 wood. This uses a switch expression, but the fallback to
        /// the missing sprite is the same as in the other int sets.
        /// </summary>
        [Serializable]
        public class Bridges
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _stone;
            [SerializeField] private Sprite _wood;

            public Sprite GetSprite(int value) => value switch
            {
                1 => _stone,
                2 => _wood,
                _ => _missing,
            };
        }

        /// <summary>
        /// Unlike the int sets, this set is keyed by the MapEntityEditorCategory enum, and Missing
        /// is an explicit member with its own sprite rather than a fallback.
        /// </summary>
        [Serializable]
        public class MapEntityCategory
        {
            [SerializeField] private Sprite _missing;
            [SerializeField] private Sprite _player;
            [SerializeField] private Sprite _hostiles;
            [SerializeField] private Sprite _resourceGenerators;
            [SerializeField] private Sprite _pickups;
            [SerializeField] private Sprite _experience;
            [SerializeField] private Sprite _artifacts;
            [SerializeField] private Sprite _permanentBuffs;
            [SerializeField] private Sprite _temporaryBuffs;
            [SerializeField] private Sprite _dwellings;
            [SerializeField] private Sprite _merchants;
            [SerializeField] private Sprite _objectives;
            [SerializeField] private Sprite _vision;
            [SerializeField] private Sprite _utilities;
            [SerializeField] private Sprite _teleportation;
            [SerializeField] private Sprite _magicBarrier;
            [SerializeField] private Sprite _deprecated;
            [SerializeField] private Sprite _hidden;
            [SerializeField] private Sprite _developer;

            /// <summary>
            /// An enum value with no case throws NotImplementedException instead of returning a
            /// sprite. A new category therefore needs a field and a case here before any panel asks
            /// for its sprite.
            /// </summary>
            public Sprite GetSprite(MapEntityEditorCategory category) => category switch
            {
                MapEntityEditorCategory.Missing => _missing,
                MapEntityEditorCategory.Player => _player,
                MapEntityEditorCategory.Hostiles => _hostiles,
                MapEntityEditorCategory.ResourceGenerators => _resourceGenerators,
                MapEntityEditorCategory.Pickups => _pickups,
                MapEntityEditorCategory.Experience => _experience,
                MapEntityEditorCategory.Artifacts => _artifacts,
                MapEntityEditorCategory.PermanentBuffs => _permanentBuffs,
                MapEntityEditorCategory.TemporaryBuffs => _temporaryBuffs,
                MapEntityEditorCategory.Dwellings => _dwellings,
                MapEntityEditorCategory.Merchants => _merchants,
                MapEntityEditorCategory.Objectives => _objectives,
                MapEntityEditorCategory.Vision => _vision,
                MapEntityEditorCategory.Utilities => _utilities,
                MapEntityEditorCategory.Teleportation => _teleportation,
                MapEntityEditorCategory.MagicBarrier => _magicBarrier,
                MapEntityEditorCategory.Deprecated => _deprecated,
                MapEntityEditorCategory.Hidden => _hidden,
                MapEntityEditorCategory.Developer => _developer,
                _ => throw new NotImplementedException($"Missing implementation for {category}")
            };
        }
    }
    #endregion
}
