// Stand-in for DynamicPanels' Panel: a window frame holding tabs; keeps sizes and tab order as values, draws nothing.
namespace DynamicPanels
{
    using System.Collections.Generic;
    using UnityEngine;

    public class Panel
    {
        private readonly List<PanelTab> _tabs = new List<PanelTab>();
        private Vector2 _size;

        public PanelTab this[int tabIndex] => _tabs[tabIndex];

        /// <summary>The rect of the panel: here the first tab's content.</summary>
        public RectTransform RectTransform => _tabs.Count > 0 ? _tabs[0].Content : null;

        /// <summary>The largest minimum size among the tabs.</summary>
        public Vector2 MinSize
        {
            get
            {
                Vector2 min = Vector2.zero;
                foreach (PanelTab tab in _tabs)
                {
                    min = Vector2.Max(min, tab.MinSize);
                }
                return min;
            }
        }

        public Vector2 Size => _size;

        public PanelTab AddTab(PanelTab tab)
        {
            if (tab.Panel != null && tab.Panel != this)
            {
                tab.Panel.RemoveTab(tab);
            }

            if (!_tabs.Contains(tab))
            {
                _tabs.Add(tab);
            }
            tab.Panel = this;
            return tab;
        }

        public int GetTabIndex(PanelTab tab)
        {
            return _tabs.IndexOf(tab);
        }

        /// <summary>Would dock the panel at a side of the canvas; nothing is laid out here.</summary>
        public void DockToRoot(Direction direction)
        {
        }

        public void ResizeTo(Vector2 newSize, Direction horizontalDir = Direction.Right, Direction verticalDir = Direction.Bottom)
        {
            _size = Vector2.Max(newSize, MinSize);
        }

        /// <summary>Would raise the panel above the others; nothing is drawn here.</summary>
        public void BringForward()
        {
        }

        internal void RemoveTab(PanelTab tab)
        {
            _tabs.Remove(tab);
            if (tab.Panel == this)
            {
                tab.Panel = null;
            }
        }
    }
}
