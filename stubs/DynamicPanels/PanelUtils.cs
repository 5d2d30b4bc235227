// Stand-in for DynamicPanels' PanelUtils: wraps content in a panel and finds the tab of a content.
namespace DynamicPanels
{
    using System.Collections.Generic;
    using UnityEngine;

    public static class PanelUtils
    {
        private static readonly Dictionary<RectTransform, PanelTab> _tabs = new Dictionary<RectTransform, PanelTab>();

        /// <summary>Makes a new panel on the canvas with one tab holding the content.</summary>
        public static Panel CreatePanelFor(this RectTransform content, DynamicPanelsCanvas canvas)
        {
            var panel = new Panel();
            var tab = new PanelTab(content);
            panel.AddTab(tab);
            _tabs[content] = tab;
            return panel;
        }

        /// <summary>The tab that holds the content, or null.</summary>
        public static PanelTab GetAssociatedTab(this RectTransform content)
        {
            return content != null && _tabs.TryGetValue(content, out PanelTab tab) ? tab : null;
        }

        internal static void Forget(RectTransform content)
        {
            if (content is object)
            {
                _tabs.Remove(content);
            }
        }
    }
}
