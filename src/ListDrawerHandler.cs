/*
 * Connects a List<T> held by a field container to a UI list view. For each row the view draws, it
 * builds a child field through the factory and writes edits back into the same list by index. Add,
 * remove and move events from the view push the list back to the container. A shared collection of
 * row containers carries the container's active state to every row, and it is emptied when the
 * view redraws completely.
 */
using System.Collections.Generic;
using Fennelia.Utilities;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class ListDrawerHandler<T> : IListDrawerHandler
    {
        public void Instantiate(IMenuFactoryCollection menuFactory, IFieldContainer listContainer, ILevelEditorFieldFactory fieldFactory, bool shouldDrawHorizontally, IAsyncTaskProcessor taskProcessor, bool CanAddEntries, bool CanRemoveEntries, bool CanMoveEntries, System.Func<object, string> getEntryName)
        {
            IUIListView listView = menuFactory.CreateListView(listContainer.Parent);
            // This is a direct cast, so the container's value must be a List<T>; any other value
            // throws InvalidCastException.
            var list = (List<T>)listContainer.GetValue();

            var allContainers = new List<IFieldContainer>();

            listView.Draw<T>(listContainer.LocalizedName, list, (UITransform parent, IUIListViewHandlerEntry<T> entry) =>
            {
                var actualParent = parent;

                if (shouldDrawHorizontally) 
                {
                    actualParent = menuFactory.CreateHorizontalLayout(parent, 0) as UITransform;
                }

                // Rows get an empty label, because naming is handled by the getEntryName callback
                // given to the view.
                var entryContainer = fieldFactory.Instantiate(actualParent, list[entry.Index], typeof(T), string.Empty);
                allContainers.Add(entryContainer);

                entryContainer.OnValueChanged += () => {
                    // entry.Index is read when the edit happens, so the value is written to the
                    // row's slot at that moment.
                    list[entry.Index] = (T)entryContainer.GetValue();
                    listContainer.SetValue(list);
                };
                entryContainer.OnWantsCompleteRedraw += () => listContainer.OnWantsCompleteRedraw?.Invoke();
                entryContainer.IsActive = listContainer.IsActive;

                // need to refresh elements because otherwise the layout sometimes behaves very strangely
                if (actualParent != null) 
                {
                    // The row is hidden now and shown again one frame later through the task
                    // processor.
                    actualParent.Active = false;
                    taskProcessor.WaitForNextFrame().Wait(() => {
                        actualParent.Active = true;
                    });
                }
            }, CanAddEntries, CanRemoveEntries, CanMoveEntries, (entry) => {
                // Guards against stale indices: with 3 elements, an Index of 3 or -1 gives an
                // empty name instead of an out-of-range exception.
                if (entry.Index >= list.Count || entry.Index < 0)
                    return string.Empty;

                return getEntryName.Invoke(list[entry.Index]);
            });
            listView.Interactable = listContainer.IsActive;

            listView.OnObjectAdded += () => {
                listContainer.SetValue(list);
            };

            listView.OnObjectRemoved += () => {
                listContainer.SetValue(list);
            };

            // Clearing here drops the containers of the old rows, so later active toggles only
            // reach rows that still exist.
            listView.OnBeforeCompleteRedraw += () => {
                allContainers.Clear();
            };

            listView.OnObjectMoved += () => {
                listContainer.SetValue(list);
            };

            listContainer.OnActiveChanged += (x) =>
            {
                foreach (var entryContainer in allContainers) 
                {
                    entryContainer.IsActive = x;
                }

                listView.Interactable = x;
            };
        }
    }
}
