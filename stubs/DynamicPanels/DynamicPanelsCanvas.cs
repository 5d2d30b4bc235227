// Stand-in for DynamicPanels' canvas: the area panels dock in; it lays out nothing.
namespace DynamicPanels
{
    using UnityEngine;

    public class DynamicPanelsCanvas : MonoBehaviour
    {
        /// <summary>Would lay out the docked panels at once; there is no layout here.</summary>
        public void ForceRebuildLayoutImmediate()
        {
        }
    }
}
