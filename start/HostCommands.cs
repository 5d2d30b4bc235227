// The start's console commands: the user's keyboard, mouse and widgets on a user interface that draws nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.UI.Menu;
using QFSW.QC;
using SongsOfConquest.Client.UI;
using SongsOfConquest.LevelEditor;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.InputSystem.Controls;
using Zenject;
using Object = UnityEngine.Object;

namespace LevelEditorStart
{
    /// <summary>
    /// Console commands that drive the editor as a user would. Click, set and screen all read the
    /// one list from Listed and key it with Numbered, so a name printed by screen, such as OK#2, is
    /// exactly what click and set accept.
    /// </summary>
    public static class HostCommands
    {
        [Command("click")]
        [CommandDescription("Clicks the shown button with that name, or else showing that text, as the mouse would.")]
        public static string Click(string name)
        {
            UITransform[] listed = Listed();
            // If the name reaches an element that is not a button, the cast gives null and the
            // button's shown text is tried next. Name keys are numbered over all listed elements,
            // not just buttons, so OK#2 is the second listed element named OK.
            UIButton button = Reach(listed, name, x => x.name) as UIButton ?? Reach(listed, name, x => (x as UIButton)?.Text) as UIButton;
            if (button == null)
            {
                return $"No shown button named or showing '{name}'. Shown buttons: {string.Join(", ", listed.OfType<UIButton>().Select(x => x.name).Distinct())}";
            }
            button.Click();
            return $"Clicked {name}";
        }

        [Command("key")]
        [CommandDescription("Holds the keys (modifiers first) for a frame of their own, then lets go of them.")]
        public static void PressKeys(Key key, Key second = Key.None, Key third = Key.None)
        {
            // Key.None fills the unused slots and is dropped, so "key S" holds one key and "key
            // LeftCtrl Z" holds two, in argument order.
            Key[] keys = new[] { key, second, third }.Where(x => x != Key.None).ToArray();
            foreach (Key held in keys)
            {
                Keyboard.current.SetKeyDown(held);
            }
            // Every key is set down before this single RunFrame call and set up only after it
            // returns, so all of them are held together for that frame.
            LevelEditorHost.RunFrame();
            foreach (Key held in keys)
            {
                Keyboard.current.SetKeyUp(held);
            }
        }

        [Command("mouse")]
        [CommandDescription("Moves the pointer over the map tile (x, y).")]
        public static void MoveMouse(int x, int y)
        {
            // Tile coordinates go to world space through the editor facade, then to screen pixels
            // through the main camera. Only the pointer moves and no frame is run. Without a
            // camera tagged MainCamera, Camera.main is null and this throws.
            Vector3 world = SceneContainer().Resolve<ILevelEditorFacade>().Render.PointToWorld(new Vector2Int(x, y));
            Vector3 screen = Camera.main.WorldToScreenPoint(world);
            Mouse.current.SetPosition(new Vector2(screen.x, screen.y));
        }

        /// <summary>
        /// The press takes a frame of its own: a stroke starts on the frame of the press and the
        /// tools paint or drag on the frames after it, the line's own frame first.
        /// </summary>
        [Command("press")]
        [CommandDescription("Presses the left or right mouse button over the pointer's tile, or holds the key until it is released.")]
        public static void Press(string button)
        {
            // Only the exact lower-case words left and right mean mouse buttons. Any other word is
            // parsed as a Key name ignoring case, and an unknown name throws from Enum.Parse.
            if (!IsMouseButton(button))
            {
                Keyboard.current.SetKeyDown(Enum.Parse<Key>(button, true));
                return;
            }
            MouseButton(button).SetPressed(true);
            LevelEditorHost.RunFrame();
        }

        [Command("release")]
        [CommandDescription("Lets go of the left or right mouse button, or of the key.")]
        public static void Release(string button)
        {
            if (!IsMouseButton(button))
            {
                Keyboard.current.SetKeyUp(Enum.Parse<Key>(button, true));
                return;
            }
            // Unlike press, releasing a mouse button runs no frame.
            MouseButton(button).SetPressed(false);
        }

        [Command("set")]
        [CommandDescription("Types into the shown input field, picks the dropdown option showing the value, or sets the toggle or slider with that name or label.")]
        public static string Set(string name, string value)
        {
            UITransform[] listed = Listed();
            // The name is looked up twice, as an element name and as a widget label, and the first
            // result of an editable kind is kept. A name that reaches a text or a button falls
            // through to the label lookup.
            UITransform widget = new[] { Reach(listed, name, x => x.name), Reach(listed, name, Label) }
                .FirstOrDefault(x => x is UITextMeshInputField || x is UITextMeshDropdown || x is UIToggle || x is UISlider);
            if (widget != null && !widget.Interactable)
            {
                return $"{name} is shown but not interactable: a user can't change it.";
            }
            switch (widget)
            {
                case UITextMeshInputField field:
                    // Reports what the field holds after setting, not the argument.
                    field.InputFieldValue = value;
                    return $"{name}: {field.InputFieldValue}";
                // Option texts must match exactly, case included; if several options share a text,
                // the first index wins.
                case UITextMeshDropdown dropdown when dropdown.Options.Any(x => x.Text == value):
                    dropdown.DropdownValue = dropdown.Options.ToList().FindIndex(x => x.Text == value);
                    return $"{name}: {value}";
                case UITextMeshDropdown dropdown:
                    return $"No option '{value}'. Options: {string.Join(", ", dropdown.Options.Select(x => x.Text))}";
                case UIToggle toggle:
                    // bool.Parse accepts true or false in any case and throws on anything else.
                    toggle.ToggleValue = bool.Parse(value);
                    return $"{name}: {toggle.ToggleValue}";
                case UISlider slider:
                    // With the invariant culture the decimal point is always a dot, e.g. 0.5,
                    // whatever the machine's locale.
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
            return string.Join("\n", Numbered(Listed(), x => x.name).Select(x => Describe(x.Element, x.Key)));
        }

        private static string Describe(UITransform element, string name)
        {
            // Listed keeps only the elements that get a line here, so a null hides an element from
            // click and set as well as from screen.
            switch (element)
            {
                // A UITextMesh with empty Text skips this case. Text with several lines goes on
                // one line: "Save\nQuit\n" prints as "Save / Quit".
                case UITextMesh text when text.Text.Length > 0:
                    return $"text {name}: {text.Text.TrimEnd().Replace("\n", " / ")}";
                case UIButton button:
                    return $"button {name}: {button.Text}";
                case UITextMeshInputField field:
                    return $"field {name} [{field.Text}]: {field.InputFieldValue}";
                case UITextMeshDropdown dropdown:
                    // ElementAtOrDefault gives null for an index outside the options, so the value
                    // prints empty instead of throwing.
                    return $"dropdown {name} [{dropdown.Text}]: {dropdown.Options.ElementAtOrDefault(dropdown.DropdownValue)?.Text}";
                case UIToggle toggle:
                    return $"toggle {name} [{toggle.Text}]: {toggle.ToggleValue}";
                case UISlider slider:
                    return $"slider {name} [{slider.Text}]: {slider.SliderValue}";
                default:
                    return null;
            }
        }

        /// <summary>The label a widget shows beside its value.</summary>
        private static string Label(UITransform widget)
        {
            // Only the four editable kinds have a label; any other element gives null, which
            // Numbered turns into the empty key.
            return (widget as UITextMeshInputField)?.Text ?? (widget as UITextMeshDropdown)?.Text ?? (widget as UIToggle)?.Text ?? (widget as UISlider)?.Text;
        }

        /// <summary>The elements that screen lists, in the order it lists them.</summary>
        private static UITransform[] Listed()
        {
            return Shown().Where(x => Describe(x, x.name) != null).ToArray();
        }

        /// <summary>Each element with the key it is reached by: the key for the first that has it, "key#N" for the N-th.</summary>
        private static List<(T Element, string Key)> Numbered<T>(IEnumerable<T> elements, Func<T, string> key)
        {
            Dictionary<string, int> counts = new Dictionary<string, int>();
            return elements.Select(x =>
            {
                string name = key(x) ?? string.Empty;
                // Counts are kept per call. Names OK, Cancel, OK get the keys OK, Cancel, OK#2;
                // the first is never written OK#1.
                int count = counts[name] = counts.GetValueOrDefault(name) + 1;
                return (x, count == 1 ? name : $"{name}#{count}");
            }).ToList();
        }

        /// <summary>The listed element that the key (or "key#N") reaches.</summary>
        private static UITransform Reach(IEnumerable<UITransform> listed, string name, Func<UITransform, string> key)
        {
            // With no matching key, FirstOrDefault yields the default tuple, whose Element is
            // null.
            return Numbered(listed, key).FirstOrDefault(x => x.Key == name).Element;
        }

        /// <summary>
        /// The active elements that no closed window holds: a window component above them, or a
        /// window bound in the context object above them (as the editor's window register finds them),
        /// in hierarchy order, children by their sibling index.
        /// </summary>
        private static UITransform[] Shown()
        {
            IWindow[] sceneWindows = Object.FindObjectsOfType<SceneContext>().SelectMany(x => x.Container.ResolveAll<IWindow>()).ToArray();
            // A transform counts as closed if it carries a window that is not open, or if it is a
            // context object whose own windows include a closed one. The Except is needed because
            // a Zenject child container also resolves its parent's bindings; without it, one
            // closed scene window would hide every context object.
            Transform[] closed = Object.FindObjectsOfType<MonoBehaviour>()
                .Where(x => x is IWindow window ? !window.IsOpen
                    : x is GameObjectContext context && context.Container.ResolveAll<IWindow>().Except(sceneWindows).Any(w => !w.IsOpen))
                .Select(x => x.transform).ToArray();
            // A depth-first index over every root, inactive ones included, since FindObjectsOfType
            // returns objects in no defined order. Parents come before their children, and earlier
            // siblings before later ones.
            Dictionary<Transform, int> order = Object.FindObjectsOfType<Transform>(true).Where(x => x.parent == null).SelectMany(Hierarchy)
                .Select((x, index) => (x, index)).ToDictionary(x => x.x, x => x.index);
            // FindObjectsOfType without true skips inactive objects. IsChildOf is also true for
            // the transform itself, so an element that carries a closed window is hidden too.
            return Object.FindObjectsOfType<UITransform>().Where(x => !closed.Any(x.transform.IsChildOf)).OrderBy(x => order[x.transform]).ToArray();
        }

        private static IEnumerable<Transform> Hierarchy(Transform transform)
        {
            // Enumerating a Transform yields its children by sibling index, so this walks parent
            // first, then each child's subtree in order.
            return new[] { transform }.Concat(transform.Cast<Transform>().SelectMany(Hierarchy));
        }

        private static DiContainer SceneContainer()
        {
            // Last throws InvalidOperationException if the scene has no SceneContext.
            return Object.FindObjectsOfType<SceneContext>().Last().Container;
        }

        private static bool IsMouseButton(string button)
        {
            return button == "left" || button == "right";
        }

        private static ButtonControl MouseButton(string button)
        {
            // Anything other than "right" gives the left button, which is why callers check
            // IsMouseButton first.
            return button == "right" ? Mouse.current.rightButton : Mouse.current.leftButton;
        }
    }
}
