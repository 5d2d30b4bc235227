/*
 * Sets up a list field from the menu factories, a field container, a field factory and a task
 * processor, with flags for layout and for adding, removing and moving entries, plus a function
 * that names each entry.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using Fennelia.Utilities;
    using SongsOfConquest.Client.Menu.Utils;

    public interface IListDrawerHandler
    {
        void Instantiate(IMenuFactoryCollection menuFactory, IFieldContainer listContainer, ILevelEditorFieldFactory fieldFactory, bool shouldDrawHorizontally, IAsyncTaskProcessor taskProcessor, bool CanAddEntries, bool CanRemoveEntries, bool CanMoveEntries, Func<object, string> getEntryName);
    }
}
