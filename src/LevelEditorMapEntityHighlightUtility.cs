/*
 * Adds outlines to map entity views and removes them, recursing through each view handler's
 * children, and shows a single selection marker prefab. A dictionary records which ids currently
 * carry an outline, so ClearOutline and ClearOutlines undo only those. Entries are dropped when
 * the view manager reports that a view was removed. Initialize creates the marker and must run
 * before any selection-marker call.
 */
using System;
using System.Collections.Generic;
using Fennelia.Selection;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Adventure;
using UnityEngine;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorMapEntityHighlightUtility : IMapEntityHighlightUtility, IInitializable, IDisposable
    {
        [Serializable]
        public class Settings
        {
            public MapEntitySelectionMarker MapEntitySelectionMarker;
        }
        
        /// <summary>
        /// Maps each outlined entity id to the view handler it was outlined through.
        /// </summary>
        private Dictionary<int, LevelEditorMapEntityViewHandler> _mapEntityViews = new Dictionary<int, LevelEditorMapEntityViewHandler>();

        private Settings _settings;
        private ILevelEditorMapEntityViewManager _viewManager;
        private ILevelEditorFacade _facade;
        private DiContainer _container;

        private MapEntitySelectionMarker _selectionMarker;
        /// <summary>
        /// Id the marker is currently shown for, set to -1 by ClearSelectionMarkers.
        /// </summary>
        private int _selectedEntityId;

        public LevelEditorMapEntityHighlightUtility(Settings settings, ILevelEditorMapEntityViewManager viewManager, ILevelEditorFacade facade, DiContainer container)
        {
            _settings = settings;
            _viewManager = viewManager;
            _facade = facade;
            _container = container;
        }

        public void Initialize()
        {
            _viewManager.OnViewRemoved += HandleMapEntityRemoved;

            // The one marker instance, created through the container and reused for every entity.
            _selectionMarker = _container.InstantiatePrefab(_settings.MapEntitySelectionMarker).GetComponent<MapEntitySelectionMarker>();
        }

        public void Dispose()
        {
            _viewManager.OnViewRemoved -= HandleMapEntityRemoved;
            
            if (_selectionMarker != null)
            {
                UnityEngine.Object.Destroy(_selectionMarker.gameObject);
            }
        }

        public void SetOutline(int mapEntityId, Color outlineColor)
        {
            // Ids without a view handler are ignored, and no dictionary entry is made for them.
            if (_viewManager.HasViewHandler(mapEntityId))
            {
                var handler = _viewManager.GetViewHandler(mapEntityId);
                
                SelectHandler(handler, outlineColor);
                
                // Outlining an id again, for example white and then yellow, repaints the views but
                // keeps the first recorded handler.
                if (!_mapEntityViews.ContainsKey(mapEntityId))
                {
                    _mapEntityViews.Add(mapEntityId, handler);
                }
            }
        }

        public void SetSelectionMarkers(int mapEntityId)
        {
            ILevelEditorMapEntity mapEntity = _facade.MapEntities.Get(mapEntityId);
            // A repeat call for the id already shown hides the marker rather than showing it
            // again. An unknown id also hides it.
            if (mapEntity != null && mapEntityId != _selectedEntityId)
            {
                _selectedEntityId = mapEntityId;
                _selectionMarker.Show(mapEntity.Position, mapEntity.GetLocalBlockingPoints());
            }
            else
            {
                _selectionMarker.Deactivate();
            }
        }

        public void ClearSelectionMarkers()
        {
            _selectionMarker.Deactivate();
            _selectedEntityId = -1;
        }

        public void ClearOutline(int mapEntityId)
        {
            if (!_mapEntityViews.ContainsKey(mapEntityId))
            {
                return;
            }

            // Views are un-outlined before the entry is forgotten, because afterwards there is
            // nothing left to find them by.
            DeselectHandler(_mapEntityViews[mapEntityId]);
            _mapEntityViews.Remove(mapEntityId);
        }

        public void ClearOutlines()
        {
            foreach (var view in _mapEntityViews.Values)
            {
                DeselectHandler(view);
            }
            
            _mapEntityViews.Clear();
        }
        
        /// <summary>
        /// The view is gone, so the entry is removed without clearing any outline.
        /// </summary>
        void HandleMapEntityRemoved(int mapEntityViewEntityId)
        {
            if (_mapEntityViews.ContainsKey(mapEntityViewEntityId))
            {
                _mapEntityViews.Remove(mapEntityViewEntityId);
            }
        }

        /// <summary>
        /// Recurses depth-first through the child handlers, and a null Children list ends that
        /// branch.
        /// </summary>
        private void SelectHandler(LevelEditorMapEntityViewHandler handler, Color outlineColor)
        {
            handler.View.SetOutline(outlineColor);
            
            if (handler.Children == null)
            {
                return;
            }

            foreach (var child in handler.Children)
            {
                SelectHandler(child, outlineColor);
            }
        }

        private void DeselectHandler(LevelEditorMapEntityViewHandler handler)
        {
            handler.View.ClearOutline();

            if (handler.Children == null)
            {
                return;
            }

            foreach (var child in handler.Children)
            {
                DeselectHandler(child);
            }
        }
    }
}
