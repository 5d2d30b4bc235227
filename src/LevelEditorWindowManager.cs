/*
 * Tracks the level editor's dockable windows on a dynamic panels canvas, keyed by window type,
 * each built from a serialized description. Initialize subscribes to tab-close notifications and
 * builds the default layout: the content picker docked left, then the property window opened.
 * OpenWindow either brings an existing window's tab to the front, or instantiates the
 * description's prefab through the DI container, sizes and places the panel, and tries to dock it
 * into a listed host window. Closing, whether by the user's tab close or by CloseWindow, goes
 * through HandleTabClosed, which drops the entry and destroys both content and tab.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DynamicPanels;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    /// <summary>
    /// Per-type window data. GetDescription takes the first entry whose Type matches, so later
    /// duplicates are ignored and a type with no entry throws.
    /// </summary>
    [Serializable]
    public class LevelEditorWindowDescription
    {
        public LevelEditorWindowType Type;
        public Sprite Icon;
        public string LocalizationKey;
        public GameObject ContentPrefab;
        /// <summary>
        /// FormerlySerializedAs keeps values saved under the old field name. OpenWindow resizes new
        /// panels to this size, while the default layout uses it as the content picker's minimum
        /// size.
        /// </summary>
        [FormerlySerializedAs("MinSize")]
        public Vector2 RecommendedSize = new Vector2(512, 512);
        /// <summary>
        /// Becomes the tab's MinSize for windows created by OpenWindow.
        /// </summary>
        public Vector2 MinimumSize = new Vector2(256, 256);
        /// <summary>
        /// Applied after the resize, so it places the panel while it still floats, before any
        /// docking.
        /// </summary>
        public Vector2 StartAnchoredPosition = new Vector2(0, 850);
        public bool TryDock = true;
        /// <summary>
        /// Read only when TryDock is true. The list is checked in order, and the first window in it
        /// that is open and has a tab receives this window as a new tab.
        /// </summary>
        public List<LevelEditorWindowType> DesiredDockingTabs = new List<LevelEditorWindowType>();
    }
    
    public class LevelEditorWindowManager : ILevelEditorWindowManager, IInitializable, IDisposable
    {
        [Serializable]
        public class Settings
        {
            [Header("General Settings")]
            public DynamicPanelsCanvas DynamicCanvas;
            [Header("Window Settings")]
            public List<LevelEditorWindowDescription> WindowDescriptions = new List<LevelEditorWindowDescription>();
        }
        
        private Settings _settings;
        private ILocalizationHandler _localizationHandler;
        private DiContainer _container;

        /// <summary>
        /// Holds the instantiated content root per type; having a key means that window is open.
        /// Entries are added when a window opens and removed in HandleTabClosed.
        /// </summary>
        private Dictionary<LevelEditorWindowType, RectTransform> _openedWindows = new Dictionary<LevelEditorWindowType, RectTransform>();

        public LevelEditorWindowManager(Settings settings, ILocalizationHandler localizationHandler, DiContainer container)
        {
            _settings = settings;
            _localizationHandler = localizationHandler;
            _container = container;
        }
        
        public void Initialize()
        {
            // Static event: Dispose must unsubscribe, or the handler keeps running on this manager
            // after disposal.
            PanelNotificationCenter.OnTabClosed += HandleTabClosed;
            SetDefaultLayout();
        }

        public void Dispose()
        {
            PanelNotificationCenter.OnTabClosed -= HandleTabClosed;
        }
        
        public bool IsWindowOpen(LevelEditorWindowType windowType)
        {
            return _openedWindows.ContainsKey(windowType);
        }

        public T GetFromOpenWindow<T>(LevelEditorWindowType windowType) where T : class
        {
            if (_openedWindows.TryGetValue(windowType, out var window))
            {
                // A window can carry its own GameObjectContext subcontainer. T is resolved only
                // when bound there; otherwise, and when the window is not open, the result is
                // null.
                var contextComponent = window.GetComponentInChildren<GameObjectContext>();
                if (contextComponent != null && contextComponent.Container.HasBinding<T>())
                    return contextComponent.Container.Resolve<T>();
            }

            return null;
        }

        private void SetDefaultLayout()
        {
            var contentPickerDescription = GetDescription(LevelEditorWindowType.ContentPicker);
            var contentPicker = _container.InstantiatePrefab(contentPickerDescription.ContentPrefab).transform as RectTransform;
            // Registered before the OpenWindow calls below, so the property window can dock
            // against it and OpenWindow(ContentPicker) takes the already-open branch.
            _openedWindows.Add(LevelEditorWindowType.ContentPicker, contentPicker);
            
            var panel = contentPicker.CreatePanelFor(_settings.DynamicCanvas);
            panel[0].Icon = contentPickerDescription.Icon;
            panel[0].Label = _localizationHandler.GetText(contentPickerDescription.LocalizationKey);
            panel[0].MinSize = contentPickerDescription.RecommendedSize;
            panel.DockToRoot(Direction.Left);
            
            // Rebuilding first makes panel.Size reflect the docked layout, so the resize sets
            // width to the minimum width and keeps the docked height.
            _settings.DynamicCanvas.ForceRebuildLayoutImmediate();
            panel.ResizeTo(new Vector2(panel.MinSize.x, panel.Size.y), Direction.Right, Direction.Bottom);
            
            // The property window may dock into the picker if its DesiredDockingTabs lists it;
            // reopening the picker then selects its tab and brings it forward.
            OpenWindow(LevelEditorWindowType.MapEntityProperty);
            OpenWindow(LevelEditorWindowType.ContentPicker);
        }

        private void HandleTabClosed(PanelTab tab)
        {
            // Reverse lookup of the window type by reference equality between stored content and
            // the tab's content.
            var type = _openedWindows.Where(kvp => kvp.Value == tab.Content).Select(kvp => kvp.Key).FirstOrDefault();
            _openedWindows.Remove(type);
            // Content is destroyed along with the tab, so a later OpenWindow for this type
            // instantiates a fresh prefab.
            UnityEngine.Object.Destroy(tab.Content.gameObject);
            tab.Destroy();
        }
        
        public void OpenWindow(LevelEditorWindowType type)
        {
            if (_openedWindows.ContainsKey(type))
            {
                // Already open: no new instance is made. The tab is selected by setting its own
                // index and its panel is brought forward.
                var tab = _openedWindows[type].GetAssociatedTab();
                if (tab != null)
                {
                    tab.Index = tab.Panel.GetTabIndex(tab);
                    tab.Panel.BringForward();
                }
                return;
            }

            var description = GetDescription(type);
            var content = _container.InstantiatePrefab(description.ContentPrefab).transform as RectTransform;
            var panel = content.CreatePanelFor(_settings.DynamicCanvas);
            panel[0].Icon = description.Icon;
            panel[0].Label = _localizationHandler.GetText(description.LocalizationKey);
            panel[0].MinSize = description.MinimumSize;

            // Forces layout so the new panel has real sizes before ResizeTo.
            _settings.DynamicCanvas.ForceRebuildLayoutImmediate();
            
            panel.ResizeTo(new Vector2(description.RecommendedSize.x, description.RecommendedSize.y), Direction.Right, Direction.Bottom);
            panel.RectTransform.anchoredPosition = description.StartAnchoredPosition;
            panel.BringForward();

            if (description.TryDock && description.DesiredDockingTabs.Count > 0)
            {
                foreach (var desiredWindow in description.DesiredDockingTabs)
                {
                    if (_openedWindows.TryGetValue(desiredWindow, out var value))
                    {
                        var tab = value.GetAssociatedTab();
                        if (tab != null)
                        {
                            // Moves the new panel's only tab into the host panel. Setting Index
                            // selects it, and break stops after the first host found.
                            tab.Panel.AddTab(panel[0]);
                            tab.Index = tab.Panel.GetTabIndex(panel[0]);
                            break;
                        }
                    }
                }
            }

            // Registered only after docking. A type already open has returned earlier, so a window
            // never finds itself as a docking host.
            _openedWindows.Add(type, content);
        }

        public void CloseWindow(LevelEditorWindowType type)
        {
            // A window not open is a no-op. An open window whose content has no associated tab
            // stays registered.
            if (!_openedWindows.ContainsKey(type))
                return;
            
            var tab = _openedWindows[type].GetAssociatedTab();

            if (tab != null)
                HandleTabClosed(tab);
        }

        private LevelEditorWindowDescription GetDescription(LevelEditorWindowType type)
        {
            // First throws InvalidOperationException when no description has this type.
            return _settings.WindowDescriptions.First(x => x.Type == type);
        }
    }
}
