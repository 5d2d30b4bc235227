namespace SongsOfConquest.Client.Menu
{
    using System;
    using System.Collections.Generic;
    using SongsOfConquest.Client.UI;

    /// <summary>
    /// One drop-down menu of the <see cref="MenuBar"/>. Clicking its header opens or closes the
    /// list of items; clicking an item closes the list and runs the item. An item with a toggle
    /// callback shows a check mark while the callback returns true.
    /// </summary>
    public class MenuBarEntry : UITransform
    {
        private readonly List<Item> _items = new List<Item>();

        public UIButton Header { get; private set; }

        /// <summary>The list of items, shown while the menu is open.</summary>
        public UITransform List { get; private set; }

        /// <summary>Number of items, not counting dividers.</summary>
        public int EntryCount => _items.Count;

        /// <summary>The item buttons, in order.</summary>
        public IEnumerable<UIButton> Buttons
        {
            get
            {
                foreach (var item in _items)
                {
                    yield return item.Button;
                }
            }
        }

        public bool IsOpen => List.Active;

        /// <summary>
        /// Adds an item showing <paramref name="text"/> and the <paramref name="hotkey"/> name.
        /// </summary>
        public void AddButton(string text, string hotkey, Action callback, Func<bool> toggleCallback = null)
        {
            var button = UIElementBuilder.Create<UIButton>("Item: " + text, List);
            button.Text = text;
            var hotkeyText = UIElementBuilder.Create<UITextMesh>("Hotkey", button);
            hotkeyText.Text = hotkey ?? string.Empty;
            hotkeyText.HorizontalAlignment = HorizontalAlignment.Right;
            UIImage check = null;
            if (toggleCallback != null)
            {
                check = UIElementBuilder.Create<UIImage>("Check", button);
                check.Active = false;
            }

            button.OnClicked += () =>
            {
                Close();
                callback?.Invoke();
            };
            _items.Add(new Item(button, check, toggleCallback));
        }

        public void AddDivider()
        {
            UIElementBuilder.Create<UITransform>("Divider", List);
        }

        public void Open()
        {
            foreach (var item in _items)
            {
                if (item.Check != null)
                {
                    item.Check.Active = item.IsChecked();
                }
            }

            List.Active = true;
        }

        public void Close()
        {
            List.Active = false;
        }

        internal void Build(string title)
        {
            Header = UIElementBuilder.Create<UIButton>("Header", this);
            Header.Text = title;
            Header.OnClicked += () =>
            {
                if (IsOpen)
                {
                    Close();
                }
                else
                {
                    Open();
                }
            };
            List = UIElementBuilder.Create<UITransform>("List", this);
            List.Active = false;
        }

        private class Item
        {
            public Item(UIButton button, UIImage check, Func<bool> isChecked)
            {
                Button = button;
                Check = check;
                IsChecked = isChecked;
            }

            public UIButton Button { get; }

            public UIImage Check { get; }

            public Func<bool> IsChecked { get; }
        }
    }
}
