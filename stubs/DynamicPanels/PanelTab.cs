// Stand-in for DynamicPanels' PanelTab: one tab of a panel, holding its content, label, icon and minimum size.
namespace DynamicPanels
{
    using UnityEngine;

    public class PanelTab
    {
        internal PanelTab(RectTransform content)
        {
            Content = content;
        }

        public RectTransform Content { get; }

        public Panel Panel { get; internal set; }

        public Sprite Icon { get; set; }

        public string Label { get; set; }

        public Vector2 MinSize { get; set; }

        /// <summary>The tab's place in its panel; setting it would select the tab, which shows nothing here.</summary>
        public int Index
        {
            get { return Panel != null ? Panel.GetTabIndex(this) : -1; }
            set { }
        }

        /// <summary>Takes the tab out of its panel; the content is left as it is.</summary>
        public void Destroy()
        {
            Panel?.RemoveTab(this);
            PanelUtils.Forget(Content);
        }
    }
}
