using System;
using UnityEngine;
using Zenject;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using Fennelia.Utilities;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Base for list drawers; subclasses give the element type through CreateDrawerHandler and may
    /// restrict add, remove and move.
    /// </summary>
    public abstract class AbstractListDrawer : IFieldDrawer
    {
        readonly ILevelEditorFieldFactory _fieldFactory;
        /// <summary>
        /// Filled by Zenject field injection, so it stays null if the drawer is built without the
        /// container.
        /// </summary>
        [Inject] private IAsyncTaskProcessor _taskProcessor;

        public abstract bool CanInstantiateFor(Type type);

        protected abstract IListDrawerHandler CreateDrawerHandler();

        protected virtual bool ShouldDrawHorizontally()
        {
            return false;
        }

        /// <summary>
        /// If not implemented, game will allow to add as many entries as it wants.
        /// </summary>
        protected virtual bool CanAddEntries => true;

        /// <summary>
        /// If not implemented, game will allow to remove as many entries as it wants.
        /// </summary>
        protected virtual bool CanRemoveEntries => true;

        /// <summary>
        /// If not implemented, game will allow users to change position.
        /// </summary>
        protected virtual bool CanMoveEntries => true;

        protected AbstractListDrawer(ILevelEditorFieldFactory fieldFactory)
        {
            _fieldFactory = fieldFactory;
        }

        /// <summary>
        /// Always reports true, even for an empty list, because the list view itself is drawn
        /// anyway.
        /// </summary>
        public bool Instantiate(IMenuFactoryCollection menuFactory, IFieldContainer container)
        {
            var handler = CreateDrawerHandler();
            handler.Instantiate(menuFactory, container, _fieldFactory, ShouldDrawHorizontally(), _taskProcessor, CanAddEntries, CanRemoveEntries, CanMoveEntries, GetEntryName);
            return true;
        }

        /// <summary>
        /// The default entry name is empty; subclasses override this to label entries.
        /// </summary>
        protected virtual string GetEntryName(object value)
        {
            return string.Empty;
        }
    }
}
