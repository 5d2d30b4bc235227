// The start's console commands: the user's keyboard, mouse and widgets on a user interface that draws nothing.
using System.Linq;
using Fennelia.UI.Menu;
using QFSW.QC;
using SongsOfConquest.Client.UI;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using Zenject;

namespace LevelEditorStart
{
    public static class HostCommands
    {
        [Command("click")]
        [CommandDescription("Clicks the shown button with that name, or else showing that text, as the mouse would.")]
        public static string Click(string name)
        {
            UIButton[] buttons = Shown<UIButton>();
            UIButton button = buttons.FirstOrDefault(x => x.name == name) ?? buttons.FirstOrDefault(x => x.Text == name);
            if (button == null)
            {
                return $"No shown button named or showing '{name}'. Shown buttons: {string.Join(", ", buttons.Select(x => x.name).Distinct())}";
            }
            button.Click();
            return $"Clicked {name}";
        }

        [Command("key")]
        [CommandDescription("Holds the keys (modifiers first) for a frame of their own, then lets go of them.")]
        public static void PressKeys(Key key, Key second = Key.None, Key third = Key.None)
        {
            foreach (Key held in new[] { key, second, third }.Where(x => x != Key.None))
            {
                Keyboard.current.SetKeyDown(held);
            }
            LevelEditorHost.RunFrame();
            Keyboard.current.ReleaseAll();
        }

        [Command("mouse")]
        [CommandDescription("Moves the pointer over the map tile (x, y).")]
        public static void MoveMouse(int x, int y)
        {
            Vector3 world = SceneContainer().Resolve<ILevelEditorFacade>().Render.PointToWorld(new Vector2Int(x, y));
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            Mouse.current.SetPosition(new Vector2(screen.x, screen.y));
        }

        /// <summary>
        /// The press takes a frame of its own: a stroke starts on the frame of the press and the
        /// tools paint or drag on the frames after it, the line's own frame first.
        /// </summary>
        [Command("press")]
        [CommandDescription("Presses the left or right mouse button over the pointer's tile.")]
        public static void Press(string button)
        {
            MouseButton(button).SetPressed(true);
            LevelEditorHost.RunFrame();
        }

        [Command("release")]
        [CommandDescription("Lets go of the left or right mouse button.")]
        public static void Release(string button)
        {
            MouseButton(button).SetPressed(false);
        }

        [Command("set")]
        [CommandDescription("Types into the shown input field, picks the dropdown option showing the value, or sets the toggle or slider with that name or label.")]
        public static string Set(string name, string value)
        {
            UITransform widget = Shown<UITransform>().FirstOrDefault(x => (x is UITextMeshInputField || x is UITextMeshDropdown || x is UIToggle || x is UISlider)
                                                                          && (x.name == name || Label(x) == name));
            switch (widget)
            {
                case UITextMeshInputField field:
                    field.InputFieldValue = value;
                    return $"{name}: {field.InputFieldValue}";
                case UITextMeshDropdown dropdown when dropdown.Options.Any(x => x.Text == value):
                    dropdown.DropdownValue = dropdown.Options.ToList().FindIndex(x => x.Text == value);
                    return $"{name}: {value}";
                case UITextMeshDropdown dropdown:
                    return $"No option '{value}'. Options: {string.Join(", ", dropdown.Options.Select(x => x.Text))}";
                case UIToggle toggle:
                    toggle.ToggleValue = bool.Parse(value);
                    return $"{name}: {toggle.ToggleValue}";
                case UISlider slider:
                    slider.SliderValue = float.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                    return $"{name}: {slider.SliderValue}";
                default:
                    return $"No shown input field, dropdown, toggle or slider named or labelled '{name}'.";
            }
        }

        [Command("screen")]
        [CommandDescription("Prints the shown texts, buttons and fields with their values, one a line.")]
        public static string Screen()
        {
            return string.Join("\n", Shown<UITransform>().Select(Describe).Where(x => x != null));
        }

        private static string Describe(UITransform element)
        {
            switch (element)
            {
                case UITextMesh text when text.Text.Length > 0:
                    return $"text {text.name}: {text.Text.TrimEnd().Replace("\n", " / ")}";
                case UIButton button:
                    return $"button {button.name}: {button.Text}";
                case UITextMeshInputField field:
                    return $"field {field.name} [{field.Text}]: {field.InputFieldValue}";
                case UITextMeshDropdown dropdown:
                    return $"dropdown {dropdown.name} [{dropdown.Text}]: {dropdown.Options.ElementAtOrDefault(dropdown.DropdownValue)?.Text}";
                case UIToggle toggle:
                    return $"toggle {toggle.name} [{toggle.Text}]: {toggle.ToggleValue}";
                case UISlider slider:
                    return $"slider {slider.name} [{slider.Text}]: {slider.SliderValue}";
                default:
                    return null;
            }
        }

        /// <summary>The label a widget shows beside its value.</summary>
        private static string Label(UITransform widget)
        {
            return (widget as UITextMeshInputField)?.Text ?? (widget as UITextMeshDropdown)?.Text ?? (widget as UIToggle)?.Text ?? (widget as UISlider)?.Text;
        }

        /// <summary>
        /// The active elements that no closed window holds: a window component above them, or a
        /// window bound in the context object above them (as the editor's window register finds them).
        /// </summary>
        private static T[] Shown<T>() where T : UITransform
        {
            DiContainer scene = SceneContainer();
            Transform[] closed = Object.FindObjectsOfType<MonoBehaviour>()
                .Where(x => x is IWindow window ? !window.IsOpen
                    : x is GameObjectContext context && context.Container.ResolveAll<IWindow>().Except(scene.ResolveAll<IWindow>()).Any(w => !w.IsOpen))
                .Select(x => x.transform).ToArray();
            return Object.FindObjectsOfType<T>().Where(x => !closed.Any(x.transform.IsChildOf)).ToArray();
        }

        private static DiContainer SceneContainer()
        {
            return Object.FindObjectsOfType<SceneContext>().Last().Container;
        }

        private static ButtonControl MouseButton(string button)
        {
            return button == "right" ? Mouse.current.rightButton : Mouse.current.leftButton;
        }
    }
}
