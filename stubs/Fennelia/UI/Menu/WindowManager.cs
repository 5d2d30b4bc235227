// Replacement for the maker's framework window manager: registered windows opened, closed and toggled by type.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Fennelia.UI.Menu
{
    /// <summary>
    /// Keeps the registered windows. Windows with ShowFromStart open when registered, the others
    /// close. Opening a window of an exclusive kind (Primary, Singleton, Modal, Popup, Overlay,
    /// Closeable) first closes the other open window of that kind and an open Singleton window (a
    /// Singleton stands alone: it gives way to any exclusive window opened over it, as the new-map
    /// dialog does to the progress overlay). Focus closes every open window and UnFocus opens them
    /// again.
    /// </summary>
    public class WindowManager : IWindowManger, IWindowRegister
    {
        private static readonly HashSet<WindowType> ExclusiveTypes = new HashSet<WindowType>
        {
            WindowType.Primary,
            WindowType.Singleton,
            WindowType.Modal,
            WindowType.Popup,
            WindowType.Overlay,
            WindowType.Closeable,
        };

        private readonly List<IWindow> _windows = new List<IWindow>();
        private readonly List<IWindow> _closedByFocus = new List<IWindow>();

        public bool IsFocused { get; private set; }

        public void Register(IWindow window)
        {
            if (window == null || _windows.Contains(window))
            {
                return;
            }

            _windows.Add(window);
            if (window.ShowFromStart && !window.IsOpen)
            {
                window.Open();
            }
            else if (!window.ShowFromStart && window.IsOpen)
            {
                window.Close();
            }
        }

        public T Open<T>() where T : IWindow
        {
            T window = Get<T>();
            if (window == null)
            {
                Debug.LogError($"WindowManager: no window of type {typeof(T).Name} is registered.");
                return window;
            }

            if (window.IsOpen)
            {
                return window;
            }

            if (ExclusiveTypes.Contains(window.Type))
            {
                foreach (IWindow other in _windows.Where(x => !ReferenceEquals(x, window) && (x.Type == window.Type || x.Type == WindowType.Singleton) && x.IsOpen).ToArray())
                {
                    other.Close();
                }
            }

            window.Open();
            return window;
        }

        public void Close<T>() where T : IWindow
        {
            T window = Get<T>();
            if (window != null && window.IsOpen)
            {
                window.Close();
            }
        }

        public T Get<T>() where T : IWindow
        {
            return _windows.OfType<T>().FirstOrDefault();
        }

        public bool IsOpen<T>() where T : IWindow
        {
            T window = Get<T>();
            return window != null && window.IsOpen;
        }

        public void Toggle<T>() where T : IWindow
        {
            if (IsOpen<T>())
            {
                Close<T>();
            }
            else
            {
                Open<T>();
            }
        }

        public void Focus()
        {
            if (IsFocused)
            {
                return;
            }

            IsFocused = true;
            _closedByFocus.Clear();
            foreach (IWindow window in _windows.Where(x => x.IsOpen).ToArray())
            {
                _closedByFocus.Add(window);
                window.Close();
            }
        }

        public void UnFocus()
        {
            if (!IsFocused)
            {
                return;
            }

            IsFocused = false;
            foreach (IWindow window in _closedByFocus)
            {
                if (!window.IsOpen)
                {
                    window.Open();
                }
            }

            _closedByFocus.Clear();
        }
    }
}
