/*
 * Draws a generic list value as a list view whose entries each get a child container and drawer
 * built by the field factory for the element type. The list view calls HandleDrawEntry to build an
 * entry and HandleEntryDeleted when one is removed. It raises OnValueUpdated, which pushes the
 * list back to the parent container. Edits inside an entry flow through HandleEntryChanged into
 * the matching list slot and are reported to that list view entry. Subclasses adjust behavior
 * through the virtual layout choice, the add, remove and move flags, MaxEntries and the entry
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cysharp.Threading.Tasks;
using Fennelia.Utilities;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Details;
using SongsOfConquest.Common.Entities.Adventure;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class GenericListDrawer : IFieldDrawer
    {
        /// <summary>
        /// Links a child drawer to the list view entry it was drawn into, so deletes and edits can
        /// find the drawer by its entry.
        /// </summary>
        private class Mapping
        {
            public FieldDrawerMapping Drawer;
            public UIListViewEntry Entry;
              
            public IUITextMesh HeaderText;
            public IUITransform HeaderDivider;
        }

        private readonly ILevelEditorFieldFactory _fieldFactory;
        
        /// <summary>
        /// Set by Zenject field injection rather than by the constructor; it is used only when a
        /// child has a header attribute.
        /// </summary>
        [Inject] private ILocalizationHandler _localizationHandler;
        
        protected virtual bool ShouldDrawHorizontally()
        {
            return false;
        }

        protected virtual bool CanAddEntries
        { 
            get { return true; } 
        }
        
        protected virtual bool CanRemoveEntries
        { 
            get { return true; } 
        }
        
        protected virtual bool CanMoveEntries
        { 
            get { return true; } 
        }
        
        protected virtual int MaxEntries
        { 
            get { return -1; }
        }
        
        private IFieldContainer _container;

        private IUIListView _listView;

        /// <summary>
        /// The same list instance the container holds; entries write into it in place, and
        /// HandleListUpdated hands it back to the container.
        /// </summary>
        private IList _listToChange;

        private IMenuFactoryCollection _menuFactory;

        private Type _itemType;
        
        private List<Mapping> _activeDrawerMappings = new();
        
        /// <summary>
        /// All attributes of the list field, forwarded to every element container.
        /// </summary>
        private IEnumerable<object> _listAttributes;
        
        /// <summary>
        /// Protected, so only subclasses bound to a concrete list type construct it.
        /// </summary>
        protected GenericListDrawer(ILevelEditorFieldFactory fieldFactory)
        {
            _fieldFactory = fieldFactory;
        }

        public void SetContainer(IFieldContainer container)
        {
            _container = container;
            _listAttributes = container.GetAllAttributes();
        }
        
        public void Create(IMenuFactoryCollection menuFactory)
        {
            _menuFactory = menuFactory;
            
            _listView = menuFactory.CreateListView(_container.Parent);
            // Precondition: the container value is a non-null IList.
            _listToChange = (IList)_container.GetValue();
            
            // The element type is the first generic argument of the runtime list type, so the
            // value must be a generic type such as List<T>; an array has no generic arguments, and
            // First would throw.
            _itemType = _listToChange.GetType().GetGenericArguments().First();

            // The last argument is true when the container is active or the list already has
            // items; for example, an inactive container with 0 items passes false.
            _listView.SetList(_listToChange, _container.LocalizedName, _container.LocalizedTooltip, CanAddEntries,
                CanRemoveEntries, CanMoveEntries, MaxEntries, HandleDrawEntry, HandleEntryDeleted, GetEntryName, 
                _container.IsActive || _listToChange.Count > 0);

            _listView.Interactable = _container.IsActive;
            _listView.OnValueUpdated += HandleListUpdated;
            _container.OnActiveChanged += HandleContainerActiveChanged;
        }

        /// <summary>
        /// Deleted entries with no mapping are ignored; otherwise the child's change callback is
        /// cleared before its UI is destroyed.
        /// </summary>
        private void HandleEntryDeleted(UIListViewEntry entry)
        {
            var index = _activeDrawerMappings.FindIndex(x => x.Entry == entry);
            if (index != -1)
            {
                var drawer = _activeDrawerMappings[index];
                _activeDrawerMappings.RemoveAt(index);
                drawer.Drawer.FieldContainer.OnValueChanged = null;
                drawer.Drawer.DataDrawer.Destroy();
            }
        }

        /// <summary>
        /// Called by the list view for each entry. In horizontal mode a horizontal layout (argument
        /// 0) wraps the child so its controls share a row.
        /// </summary>
        private void HandleDrawEntry(UITransform contentParent, UIListViewEntry entry)
        {
            var parent = contentParent;
            if (ShouldDrawHorizontally())
            {
                parent = _menuFactory.CreateHorizontalLayout(contentParent, 0) as UITransform;
            }
            // Element containers get an empty name and key; the initial value is read from the
            // list at the entry's index.
            var container = _fieldFactory.CreateContainer(parent, _listToChange[entry.Index], _itemType, string.Empty, 
                string.Empty, _listAttributes);
            container.IsActive = _container.IsActive;

            // The owner passed to the factory is the whole list, not the element.
            var drawer = _fieldFactory.CreateDrawer(_container.GetValue(), container);
            var mapping = new Mapping
            {
                Drawer = drawer, 
                Entry = entry
            };

            // Captures the entry rather than an index, so the entry's current Index is read each
            // time a change happens.
            container.OnValueChanged += () => HandleEntryChanged(entry);
            
            if (drawer.HeaderAttribute != null)
            {
                mapping.HeaderText = drawer.MenuFactory.CreateTextMesh(drawer.FieldContainer.Parent, 
                    _localizationHandler.GetText(drawer.HeaderAttribute.HeaderKey));
                mapping.HeaderText.WordWrapping = true;
                mapping.HeaderText.RaycastTarget = false;
                mapping.HeaderText.FontColor = FontColor.LightGray;
                mapping.HeaderText.FontType = FontType.Header1;
                mapping.HeaderDivider = drawer.MenuFactory.CreateDivider(drawer.FieldContainer.Parent, 15);
            }
                
            _activeDrawerMappings.Add(mapping);
            drawer.DataDrawer.Create(_menuFactory);
            // Re-applies visibility to every existing row, not only the new one.
            Refresh(true);
        }

        /// <summary>
        /// Single throws unless exactly one mapping has this entry, so an entry must have been
        /// drawn once and not yet deleted.
        /// </summary>
        private void HandleEntryChanged(UIListViewEntry entry)
        {
            var drawer = _activeDrawerMappings.Single(x => x.Entry == entry);
            var value = drawer.Drawer.FieldContainer.GetValue();
            _listToChange[entry.Index] = value;
            entry.ReportValueChanged(value);
        }

        /// <summary>
        /// Raised by the list view; it writes the same list instance back through the container and
        /// re-applies visibility.
        /// </summary>
        private void HandleListUpdated()
        {
            _container.SetValue(_listToChange);
            Refresh(true);
        }

        /// <summary>
        /// Shows or hides the whole list view as well as each child drawer.
        /// </summary>
        public void Refresh(bool shouldShow)
        {
            _listView.Active = shouldShow;
            foreach (var mapping in _activeDrawerMappings)
            {
                mapping.Drawer.RefreshVisibility(shouldShow);
            }
        }

        /// <summary>
        /// Unsubscribes before tearing down. The list view is destroyed last and its reference
        /// nulled, and HandleContainerActiveChanged checks for that null.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            _listView.OnValueUpdated -= HandleListUpdated;
            foreach (var mapping in _activeDrawerMappings)
            {
                if (mapping.HeaderText != null)
                {
                    mapping.HeaderText.Destroy();
                    mapping.HeaderText = null;
                }
                if (mapping.HeaderDivider != null)
                {
                    mapping.HeaderDivider.Destroy();
                    mapping.HeaderDivider = null;
                }
                mapping.Drawer.FieldContainer.OnValueChanged = null;
                mapping.Drawer.DataDrawer.Destroy();
            }
            _activeDrawerMappings.Clear();
            _listView.Destroy();
            _listView = null;
            _menuFactory = null;
        }

        /// <summary>
        /// Acts only between Create and Destroy, while the list view exists.
        /// </summary>
        private void HandleContainerActiveChanged(bool isActive)
        {
            if (_listView != null)
            {
                _listView.Interactable = isActive;
                foreach(var drawer in _activeDrawerMappings)
                {
                    drawer.Drawer.FieldContainer.IsActive = isActive;
                }
            }
        }
        
        /// <summary>
        /// By default every entry gets an empty name; subclasses can derive a label from the
        /// element value.
        /// </summary>
        protected virtual string GetEntryName(object value)
        {
            return String.Empty;
        }
    }
}
