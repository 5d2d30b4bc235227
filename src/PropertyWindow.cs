/*
 * Shows the selected map entity's editable components as tabs in the level editor. DrawProperties
 * resets the window and sorts the entity's component blueprints. For each visible component it
 * builds an overridable data copy filled from the map, and it makes a tab when the field factory
 * can draw at least one field. Show then creates the tab buttons and draws the active tab through
 * the shared drawer. Tab content that asks to redraw only sets a flag, and Tick rebuilds the whole
 * window on a later frame while keeping the active tab index.
 */
namespace SongsOfConquest.LevelEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Fennelia.Utilities;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.Common.Map;
    using UnityEngine;
    using Zenject;

    public class PropertyWindow : IPropertyWindow, IInitializable, IDisposable, ITickable
    {
        private Settings _settings;
        private IPropertyWindowDrawer _drawer;
        private ILevelEditorFieldFactory _fieldFactory;
        private IObjectSerializer _objectSerializer;
        private ILevelEditorFacade _facade;
        private ILocalizationHandler _localization;
        private IAsyncTaskProcessor _taskProcessor;

        /// <summary>
        /// Tab buttons in creation order; a button's position here equals the index of its content
        /// in the array given to Show.
        /// </summary>
        private List<UIButton> _tabs = new List<UIButton>();

        private float firstY, gap;

        /// <summary>
        /// Entity currently drawn; it is null after ClearWindow, so Tick clears instead of
        /// redrawing and the copy button does nothing.
        /// </summary>
        private ILevelEditorMapEntity _currentEntity;
        /// <summary>
        /// Set by a tab's WantsToRedraw and consumed by Tick, so several requests in one frame
        /// cause a single redraw.
        /// </summary>
        private bool _needsRefresh;
        /// <summary>
        /// Selected tab index, kept across redraws so the same tab reopens; ClearWindow resets it
        /// to 0.
        /// </summary>
        private int _activeTabIndex;

        public PropertyWindow(Settings settings, ILocalizationHandler localization, IAsyncTaskProcessor taskProcessor, IPropertyWindowDrawer drawer, ILevelEditorFieldFactory fieldFactory, IObjectSerializer objectSerializer, ILevelEditorFacade facade)
        {
            _settings = settings;
            _drawer = drawer;
            _fieldFactory = fieldFactory;
            _objectSerializer = objectSerializer;
            _facade = facade;
            _localization = localization;
            _taskProcessor = taskProcessor;

            // Needs _settings, _localization and _drawer assigned first; leaves the window in the
            // no-selection state.
            ClearWindow();
        }

        public void Initialize()
        {
            _settings.CopyButton.OnClicked += HandleCopyButtonClicked;
            _settings.CycleVariantButton.OnClicked += HandleCycleVariantButtonClicked;
        }

        public void Dispose()
        {
            _settings.CopyButton.OnClicked -= HandleCopyButtonClicked;
            _settings.CycleVariantButton.OnClicked -= HandleCycleVariantButtonClicked;
        }

        public void Tick()
        {
            if (_needsRefresh)
            {
                // Reset before redrawing, so a request raised during the redraw stays set and is
                // handled on a later tick.
                _needsRefresh = false;

                if (_currentEntity == null)
                {
                    ClearWindow();
                }
                else
                {
                    // The saved index is passed in because DrawProperties calls ClearWindow, which
                    // zeroes _activeTabIndex, and then restores it from this argument.
                    DrawProperties(_currentEntity, _activeTabIndex);
                }
            }
        }

        private void HandleCopyButtonClicked()
        {
            if (_currentEntity != null)
            {
                _facade.MapEntities.CopyToNearest(_currentEntity);
            }
        }

        public void Show(IPropertyWindowContent[] content)
        {
            // Old tab buttons and content are removed, but _activeTabIndex is kept so the tab
            // chosen before the call is the one drawn.
            _settings.TabParent.DestroyAllChildren();

            Clear();
            _tabs.Clear();

            for (int i = 0; i < content.Length; i++)
            {
                IPropertyWindowContent tab = content[i];
                // The tab whose index equals _activeTabIndex is drawn as soon as it is added; if
                // that index is past the last tab, no content is drawn.
                AddTab(tab, i, _activeTabIndex);
            }
        }

        /// <summary>
        /// Returns to the no-selection state: removes tabs and content, forgets the entity, hides
        /// copy, cycle and title, and shows the localized "none selected" description.
        /// </summary>
        public void ClearWindow()
        {
            Clear();
            _tabs.Clear();
            _settings.TabParent.DestroyAllChildren();
            _activeTabIndex = 0;
            _currentEntity = null;
            _settings.CopyButton.Active = false;
            _settings.CycleVariantButton.Active = false;

            _settings.TitleText.Active = false;

            _settings.DescriptionText.Active = true;
            _settings.DescriptionText.Text = _localization.GetText("LevelEditor/Tool/SelectMapEntity/NoneSelected");
        }

        private void Clear()
        {
            _settings.ContentParent.DestroyAllChildren();
            _drawer.Clear();
        }

        private void AddTab(IPropertyWindowContent content, int currentIndex, int activeTabIndex)
        {
            UIButton tabButton = UnityEngine.Object.Instantiate(_settings.TabButtonPrefab.gameObject).GetComponent<UIButton>();
            tabButton.transform.SetParent(_settings.TabParent.transform);
            tabButton.transform.localScale = UnityEngine.Vector3.one;
            // Clicking first draws this tab's content and then marks it selected with its captured
            // index, which Tick later uses to reopen it.
            tabButton.OnClicked += () => DrawContent(content);
            tabButton.OnClicked += () => SetSelectedTab(tabButton, currentIndex);
            tabButton.Text = GetText(content.NameKey);

            _tabs.Add(tabButton);

            // Show starts from an empty list, so the count reaches activeTabIndex + 1 only for the
            // tab at that index; with active index 1, the second added tab is drawn at once.
            if (_tabs.Count == activeTabIndex + 1)
            {
                DrawContent(content);
                SetSelectedTab(_tabs[activeTabIndex], currentIndex);
            }
        }

        private void SetSelectedTab(UIButton button, int activeTabIndex)
        {
            void SetGap()
            {
                if (gap != 0)
                {
                    return;
                }
                for (int i = 0; i < _tabs.Count; ++i)
                {
                    if (i == 0)
                    {
                        firstY = _tabs[i].transform.position.y;
                    }
                    else if (i == 1)
                    {
                        gap = firstY - _tabs[i].transform.position.y;
                    }
                }
            }

            SetGap();
            // Stored so a deferred redraw from Tick reopens this tab.
            _activeTabIndex = activeTabIndex;

            // Every tab is enabled, then only the selected one is disabled below, so exactly one
            // tab is non-interactable.
            for (int i = 0; i < _tabs.Count; ++i)
            {
                _tabs[i].Interactable = true;
            }

            button.Interactable = false;
        }

        public void DrawProperties(ILevelEditorMapEntity entity, int activeTabIndex = 0)
        {
            // ClearWindow wipes _activeTabIndex and _currentEntity, so both are set again after
            // it.
            ClearWindow();
            _activeTabIndex = activeTabIndex;
            _currentEntity = entity;
            _settings.CopyButton.Active = true;
            _settings.CycleVariantButton.Active = true;

            // Sort components by descending priority, with claimable components first:
            IMapEntityComponentBlueprint[] components = entity.Blueprint.AllComponents.OrderByDescending(x => x == null 
                                                                                        || x.GetType() == typeof(SongsOfConquest.Common.Entities.Adventure.ClaimableComponent)
                                                                                        ? int.MaxValue : x.Priority).ToArray();

            // Create a tab for each visible component
            List<IPropertyWindowContent> tabs = new List<IPropertyWindowContent>();
            // Example of the sort above: priorities 5, a claimable component and 10 give
            // claimable, 10, 5; null entries also sort first but are skipped here, and ties keep
            // blueprint order because the sort is stable.
            for (int i = 0; i < components.Length; i++)
            {
                IMapEntityComponentBlueprint mapEntityComponent = components[i];

                // Null components and those hidden from the level editor get no tab.
                if (mapEntityComponent == null || !mapEntityComponent.IsVisibleInLevelEditor) continue;

                // Create a copy of the data container so that it's an overridable variant
                IMapEntityComponentOverridableData overridableData = mapEntityComponent.CreateOverridableData();

                // Populate that variant with any overridden data in the original map
                entity.Format.PopulateOverridableData(_objectSerializer, overridableData);
                
                // Get the assembly qualified name of the runtime type, so it can be restored later
                string runtimeTypeAssemblyQualifiedName = overridableData.GetType().AssemblyQualifiedName;

                // Get all of the properties which use fields
                List<LevelEditorFieldDrawer> drawers = LevelEditorFieldDrawer.GetFor(overridableData, true);

                // Check if any of the fields can be drawn, and if at least one exists, create a tab!
                if (drawers.Select(fieldDrawer => _fieldFactory.CanInstantiateFor(fieldDrawer)).Count(success => success) > 0)
                {
                    // The tab's name key is "LevelEditor/" plus the data type's name; DrawContent
                    // also looks up that key plus "/Description".
                    SelectedMapEntityComponentDrawer tabContent = new SelectedMapEntityComponentDrawer("LevelEditor/" + overridableData.GetType().Name, drawers, runtimeTypeAssemblyQualifiedName, entity);
                    // Redraws are deferred through the flag to Tick instead of rebuilding the
                    // window from inside the tab's own callback.
                    tabContent.WantsToRedraw += () => _needsRefresh = true;
                    tabs.Add(tabContent);
                }
            }

            // With no drawable tabs the window keeps ClearWindow's "none selected" text, while the
            // copy and cycle buttons stay shown.
            if (tabs.Count > 0)
            {
                Show(tabs.ToArray());
            }
        }

        private void DrawContent(IPropertyWindowContent content)
        {
            Clear();

            // Content and title stay hidden while the new fields are created.
            _settings.ContentParent.Active = false;

            _settings.TitleText.Active = false;
            _settings.TitleText.Text = GetText(content.NameKey);
            
            string descriptionKey = content.NameKey + "/Description";
            // The description is shown only when a localization key of NameKey plus "/Description"
            // exists.
            _settings.DescriptionText.Active = _localization.HasKey(descriptionKey);
            if (_settings.DescriptionText.Active)
            {
                _settings.DescriptionText.Text = GetText(descriptionKey);
            }

            content.Draw(_drawer);

            // One frame later the content and title are shown and the layout is rebuilt, so the
            // newly created fields appear already arranged.
            _taskProcessor.WaitForNextFrame().Wait(() =>
            {
                _settings.ContentParent.Active = true;
                _settings.TitleText.Active = true;
                _settings.ContentParent.RebuildLayout();
            });
        }

        private string GetText(string textKey)
        {
            return _localization.GetText(textKey);
        }

        private void HandleCycleVariantButtonClicked()
        {
            // DrawProperties shows this button and ClearWindow hides it, so it is visible only
            // while an entity is drawn.
            _facade.Render.FurtherVariations(_currentEntity.Position, true);
        }

        /// <summary>
        /// Scene references set in the installer's inspector and bound only into PropertyWindow.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public UITransform Parent;
            public UITransform TabParent;
            public UITransform ContentParent;
            public UIButton TabButtonPrefab;
            public UITextMesh TitleText;
            public UITextMesh DescriptionText;
            public UIButton CopyButton;
            public UIButton CycleVariantButton;
        }
    }
}
