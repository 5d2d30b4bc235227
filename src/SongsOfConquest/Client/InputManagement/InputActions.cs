/*
 * Names each input action with a "Group/Name" string, split into UI, adventure and map editor
 * groups, and gives each action a default key. When InputManager is constructed it copies
 * DefaultBindings into its own table. It then looks actions up by these strings to test the keys
 * and to print their names. An action that is missing from that table never fires and shows no key
 * name.
 */
namespace SongsOfConquest.Client.InputManagement
{
    using System.Collections.Generic;
    using UnityEngine.InputSystem;

    /// <summary>
    /// The named input actions and the key each one is mapped to.
    /// </summary>
    public static class InputActions
    {
        /// <summary>
        /// Menu actions: ExitMenu defaults to Escape, shown as "Esc", Confirm to Enter and Cancel
        /// to Backspace.
        /// </summary>
        public static class UI
        {
            public const string ExitMenu = "UI/ExitMenu";
            public const string Confirm = "UI/Confirm";
            public const string Cancel = "UI/Cancel";
        }

        /// <summary>
        /// Actions used on the adventure map.
        /// </summary>
        public static class Adventure
        {
            /// <summary>
            /// Defaults to I, with no modifier held.
            /// </summary>
            public const string ToggleInfoMode = "Adventure/ToggleInfoMode";
        }

        /// <summary>
        /// Map editor actions. Their modifiers must match the keyboard exactly, so Ctrl+Shift+S
        /// fires SaveAs and not Save.
        /// </summary>
        public static class MapEditor
        {
            /// <summary>
            /// Undo defaults to Ctrl+Z and Redo to Ctrl+Y.
            /// </summary>
            public const string Undo = "MapEditor/Undo";
            public const string Redo = "MapEditor/Redo";
            /// <summary>
            /// Defaults to F5, with no modifier held.
            /// </summary>
            public const string Refresh = "MapEditor/Refresh";
            /// <summary>
            /// Save defaults to Ctrl+S and SaveAs to Ctrl+Shift+S. Because the modifiers must match
            /// exactly, each combination fires only one of the two.
            /// </summary>
            public const string Save = "MapEditor/Save";
            public const string SaveAs = "MapEditor/SaveAs";
            /// <summary>
            /// New defaults to Ctrl+N and Load to Ctrl+O.
            /// </summary>
            public const string New = "MapEditor/New";
            public const string Load = "MapEditor/Load";
            /// <summary>
            /// Bound to LeftAlt, which is itself a modifier key, so no modifier state is checked
            /// for it. RightAlt does not trigger it.
            /// </summary>
            public const string Sample = "MapEditor/Sample";
            /// <summary>
            /// Defaults to Tab.
            /// </summary>
            public const string CycleToolContext = "MapEditor/CycleToolContext";
            /// <summary>
            /// The size goes up with ] and down with [.
            /// </summary>
            public const string BrushSizeUp = "MapEditor/BrushSizeUp";
            public const string BrushSizeDown = "MapEditor/BrushSizeDown";
            /// <summary>
            /// The height goes up with PageUp and down with PageDown.
            /// </summary>
            public const string TerrainHeightUp = "MapEditor/TerrainHeightUp";
            public const string TerrainHeightDown = "MapEditor/TerrainHeightDown";
            /// <summary>
            /// The tool keys run along the top row in this order: 1 to 9, then 0, - and =. KeyName
            /// shows each one as its printed character.
            /// </summary>
            public const string CameraTool = "MapEditor/CameraTool";
            public const string DrawMapEntityTool = "MapEditor/DrawMapEntityTool";
            public const string DrawTileTool = "MapEditor/DrawTileTool";
            public const string DrawThemeTool = "MapEditor/DrawThemeTool";
            public const string DrawHeightTool = "MapEditor/DrawHeightTool";
            public const string DrawWaterTool = "MapEditor/DrawWaterTool";
            public const string DrawRoadTool = "MapEditor/DrawRoadTool";
            public const string DrawBridgeTool = "MapEditor/DrawBridgeTool";
            public const string DrawDecorationTool = "MapEditor/DrawDecorationTool";
            public const string DrawStandaloneDecorationTool = "MapEditor/DrawStandaloneDecorationTool";
            /// <summary>
            /// DrawEffectTool uses the minus key and DrawCustomTypeTool the equals key, the last
            /// two keys of the row.
            /// </summary>
            public const string DrawEffectTool = "MapEditor/DrawEffectTool";
            public const string DrawCustomTypeTool = "MapEditor/DrawCustomTypeTool";
        }

        /// <summary>
        /// The default key of each action.
        /// </summary>
        public static readonly IReadOnlyDictionary<string, InputBinding> DefaultBindings = new Dictionary<string, InputBinding>
        {
            { UI.ExitMenu, new InputBinding(Key.Escape) },
            { UI.Confirm, new InputBinding(Key.Enter) },
            { UI.Cancel, new InputBinding(Key.Backspace) },

            { Adventure.ToggleInfoMode, new InputBinding(Key.I) },

            { MapEditor.Undo, new InputBinding(Key.Z, ctrl: true) },
            { MapEditor.Redo, new InputBinding(Key.Y, ctrl: true) },
            { MapEditor.Refresh, new InputBinding(Key.F5) },
            { MapEditor.Save, new InputBinding(Key.S, ctrl: true) },
            { MapEditor.SaveAs, new InputBinding(Key.S, ctrl: true, shift: true) },
            { MapEditor.New, new InputBinding(Key.N, ctrl: true) },
            { MapEditor.Load, new InputBinding(Key.O, ctrl: true) },
            { MapEditor.Sample, new InputBinding(Key.LeftAlt) },
            { MapEditor.CycleToolContext, new InputBinding(Key.Tab) },
            { MapEditor.BrushSizeUp, new InputBinding(Key.RightBracket) },
            { MapEditor.BrushSizeDown, new InputBinding(Key.LeftBracket) },
            { MapEditor.TerrainHeightUp, new InputBinding(Key.PageUp) },
            { MapEditor.TerrainHeightDown, new InputBinding(Key.PageDown) },
            { MapEditor.CameraTool, new InputBinding(Key.Digit1) },
            { MapEditor.DrawMapEntityTool, new InputBinding(Key.Digit2) },
            { MapEditor.DrawTileTool, new InputBinding(Key.Digit3) },
            { MapEditor.DrawThemeTool, new InputBinding(Key.Digit4) },
            { MapEditor.DrawHeightTool, new InputBinding(Key.Digit5) },
            { MapEditor.DrawWaterTool, new InputBinding(Key.Digit6) },
            { MapEditor.DrawRoadTool, new InputBinding(Key.Digit7) },
            { MapEditor.DrawBridgeTool, new InputBinding(Key.Digit8) },
            { MapEditor.DrawDecorationTool, new InputBinding(Key.Digit9) },
            { MapEditor.DrawStandaloneDecorationTool, new InputBinding(Key.Digit0) },
            { MapEditor.DrawEffectTool, new InputBinding(Key.Minus) },
            { MapEditor.DrawCustomTypeTool, new InputBinding(Key.Equals) },
        };
    }
}
