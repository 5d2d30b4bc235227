/*
 * Keeps a UI list view in step with an IList. The list holds the data, _entries holds one entry
 * view per item in the same order, and each entry's Index equals its item's position. Add, remove
 * and move change the list and the views together; Reindex and RefreshButtons then restore the
 * indexes and button states, and OnValueUpdated reports the change. SetList must run first,
 * because it builds the header, the buttons and the content container that everything else uses.
 */
namespace SongsOfConquest.Client.UI
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Shows the entries of a list. Each entry's content is drawn by the caller; the add button
    /// appends a new default element, each entry's buttons remove it or move it up or down.
    /// </summary>
    public class UIListView : UITransform, IUIListView
    {
        /// <summary>
        /// _entries[i] always shows _list[i], and every operation below keeps that true.
        /// </summary>
        private readonly List<UIListViewEntry> _entries = new List<UIListViewEntry>();
        private IList _list;
        private Type _itemType;
        private bool _canAdd;
        private bool _canRemove;
        private bool _canMove;
        /// <summary>
        /// Zero or less means there is no limit on the number of entries.
        /// </summary>
        private int _maxEntries;
        private Action<UITransform, UIListViewEntry> _drawEntry;
        private Action<UIListViewEntry> _onEntryDeleted;
        private Func<object, string> _getEntryName;
        private UITransform _content;

        public Action OnValueUpdated { get; set; }

        public UITextMesh Header { get; private set; }

        public UIButton AddButton { get; private set; }

        public UIButton ExpandButton { get; private set; }

        /// <summary>
        /// Setting this also enables or disables the add, remove and move buttons.
        /// </summary>
        public override bool Interactable
        {
            get => base.Interactable;
            set
            {
                base.Interactable = value;
                RefreshButtons();
            }
        }

        public void SetList(IList list, string name, string tooltip, bool canAdd, bool canRemove, bool canMove, int maxEntries,
            Action<UITransform, UIListViewEntry> drawEntry, Action<UIListViewEntry> onEntryDeleted,
            Func<object, string> getEntryName, bool expanded)
        {
            _list = list;
            // The element type comes from the list's first generic argument; for example, a
            // List<int> gives int, and a non-generic list gives object. AddEntry uses it to build
            // new items.
            _itemType = list.GetType().IsGenericType ? list.GetType().GetGenericArguments().First() : typeof(object);
            _canAdd = canAdd;
            _canRemove = canRemove;
            _canMove = canMove;
            _maxEntries = maxEntries;
            _drawEntry = drawEntry;
            _onEntryDeleted = onEntryDeleted;
            _getEntryName = getEntryName;

            Header = UIElementBuilder.Create<UITextMesh>("Header", this);
            Header.Text = name;
            Header.SetTooltip(tooltip);
            ExpandButton = UIElementBuilder.Create<UIButton>("Expand", this);
            ExpandButton.OnClicked += () => _content.Active = !_content.Active;
            AddButton = UIElementBuilder.Create<UIButton>("Add", this);
            AddButton.Text = "+";
            AddButton.OnClicked += AddEntry;
            _content = UIElementBuilder.Create<UITransform>("Entries", this);
            _content.Active = expanded;

            for (int i = 0; i < _list.Count; i++)
            {
                CreateEntry(i);
            }

            RefreshButtons();
        }

        private void AddEntry()
        {
            // A click is ignored when the view is not interactable, when adding is off, or when
            // the limit is reached; with maxEntries 3 and three items, nothing happens.
            if (!Interactable || !_canAdd || (_maxEntries > 0 && _list.Count >= _maxEntries))
            {
                return;
            }

            _list.Add(CreateDefault(_itemType));
            // The content is opened so the new entry is visible even when the list was collapsed.
            _content.Active = true;
            CreateEntry(_list.Count - 1);
            RefreshButtons();
            OnValueUpdated?.Invoke();
        }

        private void CreateEntry(int index)
        {
            var entry = UIElementBuilder.Create<UIListViewEntry>($"Entry {index}", _content);
            entry.Build(index, _list[index], _getEntryName);
            entry.OnValueChanged = () => OnValueUpdated?.Invoke();
            // The handlers capture the entry rather than its index and read entry.Index at click
            // time, so they stay correct after earlier entries are removed or moved.
            entry.RemoveButton.OnClicked += () => RemoveEntry(entry);
            entry.MoveUpButton.OnClicked += () => MoveEntry(entry, -1);
            entry.MoveDownButton.OnClicked += () => MoveEntry(entry, 1);
            _entries.Add(entry);
            _drawEntry?.Invoke(entry.Content, entry);
        }

        private void RemoveEntry(UIListViewEntry entry)
        {
            if (!Interactable || !_canRemove)
            {
                return;
            }

            // The callback runs before the item is removed, so it still sees the entry's Index and
            // its item in the list.
            _onEntryDeleted?.Invoke(entry);
            _list.RemoveAt(entry.Index);
            _entries.Remove(entry);
            entry.Destroy();
            Reindex();
            RefreshButtons();
            OnValueUpdated?.Invoke();
        }

        private void MoveEntry(UIListViewEntry entry, int direction)
        {
            int from = entry.Index;
            int to = from + direction;
            if (!Interactable || !_canMove || to < 0 || to >= _list.Count)
            {
                return;
            }

            (_list[from], _list[to]) = (_list[to], _list[from]);
            // The views are swapped to match the swapped items. For entries A, B, C, moving B up
            // gives B, A, C; Reindex then sets B's Index to 0 and makes its transform the first
            // sibling.
            var other = _entries[to];
            _entries[to] = entry;
            _entries[from] = other;
            Reindex();
            OnValueUpdated?.Invoke();
        }

        private void Reindex()
        {
            for (int i = 0; i < _entries.Count; i++)
            {
                _entries[i].Index = i;
                _entries[i].MonoTransform.SetSiblingIndex(i);
            }
        }

        private void RefreshButtons()
        {
            // Returns early when SetList has not built the buttons yet, for example when
            // Interactable is set first.
            if (AddButton == null)
            {
                return;
            }

            AddButton.Active = _canAdd;
            AddButton.Interactable = Interactable && (_maxEntries <= 0 || _list.Count < _maxEntries);
            foreach (var entry in _entries)
            {
                entry.RemoveButton.Active = _canRemove;
                entry.RemoveButton.Interactable = Interactable;
                entry.MoveUpButton.Active = _canMove;
                entry.MoveUpButton.Interactable = Interactable;
                entry.MoveDownButton.Active = _canMove;
                entry.MoveDownButton.Interactable = Interactable;
            }
        }

        private static object CreateDefault(Type type)
        {
            // A string has no parameterless constructor, so a new string item starts as the empty
            // string.
            if (type == typeof(string))
            {
                return string.Empty;
            }

            if (type.IsValueType)
            {
                return Activator.CreateInstance(type);
            }

            // A reference type without a public parameterless constructor, such as an interface,
            // gets null instead of an instance.
            return type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
        }
    }
}
