namespace SongsOfConquest.Client.UI
{
    using System;
    using System.Collections;

    /// <summary>
    /// Shows the entries of a list, each drawn by the caller, with buttons to add, remove and move
    /// entries.
    /// </summary>
    public interface IUIListView : IUITransform
    {
        /// <summary>Called after an entry was added, removed or moved.</summary>
        Action OnValueUpdated { get; set; }

        void SetList(IList list, string name, string tooltip, bool canAdd, bool canRemove, bool canMove, int maxEntries,
            Action<UITransform, UIListViewEntry> drawEntry, Action<UIListViewEntry> onEntryDeleted,
            Func<object, string> getEntryName, bool expanded);
    }
}
