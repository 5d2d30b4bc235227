/*
 * Builds and maintains the level editor's hierarchy list, with one HierarchyCategorySection per
 * blueprint grouping all of that blueprint's map entities. Initialize creates the section pool,
 * subscribes to the map loaded, entity added and entity removed events, fills the filter dropdown,
 * and then spawns sections from the current map. _spawnedCategories maps each blueprint to its
 * section, and the pool's ActiveEntries holds the same sections in display order, so both must
 * change together. The search text and the dropdown's selected category together decide which rows
 * and sections are shown.
 */
namespace LevelEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using SongsOfConquest;
    using SongsOfConquest.Client.Settings;
    using SongsOfConquest.Client.UI;
    using SongsOfConquest.Common.Entities;
    using SongsOfConquest.Common.Localization;
    using SongsOfConquest.LevelEditor;
    using Fennelia.GameConfig;
    using Zenject;
    using UnityEngine;
    
    public class HierarchyPanel : IHierarchyPanel, IInitializable, IDisposable
    {
        /// <summary>
        /// One dropdown option; its index in _filterData equals the dropdown's option index.
        /// </summary>
        public class FilterData
        {
            public MapEntityEditorCategory Category;
            public string Translation;
        }
        
        /// <summary>
        /// Scene references supplied by HierarchyPanelInstaller through Zenject.
        /// </summary>
        [Serializable]
        public class Settings
        {
            public UITransform ContentParent;
            public HierarchyCategorySection CategorySectionPrefab;
            public UITextMeshInputField SearchField;
            public UITextMesh PlaceholderText;
            public UITextMeshDropdown FilterDropdown;
        }

        private Settings _settings;
        private DiContainer _container;
        private ILevelEditorFacade _levelEditorFacade;
        private ILocalizationHandler _localizationHandler;
        private readonly IClientSettings _clientSettings;
        private readonly IGameConfig _gameConfig;

        private SimpleGameObjectPool<HierarchyCategorySection> _categoryPool;

        /// <summary>
        /// Index 0 holds the catch-all entry with a default Category; the later entries are sorted
        /// by translation.
        /// </summary>
        private List<FilterData> _filterData = new List<FilterData>();
        
        private Dictionary<IMapEntityBlueprint, HierarchyCategorySection> _spawnedCategories = new Dictionary<IMapEntityBlueprint, HierarchyCategorySection>();
        
        public HierarchyPanel(Settings settings, DiContainer container, ILevelEditorFacade levelEditorFacade,
            ILocalizationHandler localizationHandler, IClientSettings clientSettings, IGameConfig gameConfig)
        {
            _settings = settings;
            _container = container;
            _levelEditorFacade = levelEditorFacade;
            _localizationHandler = localizationHandler;
            _clientSettings = clientSettings;
            _gameConfig = gameConfig;
        }

        public void Initialize()
        {
            // The pool is created before any event subscription because every handler uses it.
            _categoryPool = new SimpleGameObjectPool<HierarchyCategorySection>(_settings.CategorySectionPrefab, _settings.ContentParent.MonoTransform, _container); 
            
            _levelEditorFacade.Serialization.OnMapLoaded += HandleMapLoaded;
            _levelEditorFacade.MapEntities.OnEntityAdded += HandleMapEntityAdded;
            _levelEditorFacade.MapEntities.OnEntityRemoved += HandleMapEntityRemoved;
            
            _settings.PlaceholderText.Text = _localizationHandler.GetText("LevelEditor/Hierarchy/TypeHereToSearch");
            _settings.SearchField.InputFieldValue = string.Empty;
            _settings.SearchField.OnInputFieldChanged += HandleSearchFieldChanged;
            
            _settings.FilterDropdown.Text = _localizationHandler.GetText("LevelEditor/Hierarchy/Filter");

            var allValidCategories = _levelEditorFacade.MapEntities.MapEntityManifest.GetAllValidEditorCategories(
                _gameConfig,
                _clientSettings.Debug.ContentProfile);

            // Invalid is listed only when running inside the Unity editor, and NotVisibleInEditor
            // is never listed.
            foreach (var category in allValidCategories.Where(x => (Application.isEditor || x != MapEntityEditorCategory.Invalid) && x != MapEntityEditorCategory.NotVisibleInEditor))
            {
                var key = $"LevelEditor/Category/{category}";
                _filterData.Add(new FilterData() { Category = category, Translation = _localizationHandler.GetText(key) });
            }
            
            // Sorting happens before the catch-all entry is inserted, so that entry stays at index
            // 0 whatever its translation.
            _filterData = _filterData.OrderBy(x => x.Translation)
                .ToList();
            
            // The first one should be "none"
            _filterData.Insert(0, new FilterData() { Translation = _localizationHandler.GetText("LevelEditor/None") });
            
            // Options are built from _filterData in order, so dropdown value k selects
            // _filterData[k].
            _settings.FilterDropdown.SetDropdownOptions(_filterData
                                                        .Select(x => new UITextMeshDropdown.Option(x.Translation))
                                                        .ToList());

            _settings.FilterDropdown.OnDropdownValueChanged += HandleFilterChanged;
            
            SpawnAllCategories();
        }

        /// <summary>
        /// The first time a blueprint appears, this creates a section with an empty dictionary. The
        /// section then adds the entity, and all sections are resorted by name.
        /// </summary>
        private void HandleMapEntityAdded(EntityAddedPayload payload)
        {
            if (_spawnedCategories.TryGetValue(payload.Entity.Blueprint, out var category) == false)
            {
                category = _categoryPool.Spawn();
                category.SetCategory(payload.Entity.Blueprint, new Dictionary<int, ILevelEditorMapEntity>());
                _spawnedCategories.Add(payload.Entity.Blueprint, category);
            }
            
            category.HandleEntityAdded(payload.Entity);
            ResortAllCategories();
        }

        /// <summary>
        /// Unsubscribes every handler that Initialize attached, then despawns the sections.
        /// </summary>
        public void Dispose()
        {
            _settings.SearchField.OnInputFieldChanged -= HandleSearchFieldChanged;
            _levelEditorFacade.Serialization.OnMapLoaded -= HandleMapLoaded;
            _levelEditorFacade.MapEntities.OnEntityAdded -= HandleMapEntityAdded;
            _levelEditorFacade.MapEntities.OnEntityRemoved -= HandleMapEntityRemoved;
            _settings.FilterDropdown.OnDropdownValueChanged -= HandleFilterChanged;
            
            _categoryPool.DespawnAll();
        }

        private void HandleFilterChanged()
        {
            // Just reuse the visibility logic
            HandleSearchFieldChanged(_settings.SearchField);
        }
        
        /// <summary>
        /// Trims and lowercases the text once for all sections. A section stays active only if some
        /// row matches and its blueprint passes the category filter. For example, with search
        /// 'tree' and no matching rows, or with the filter set to another category, the section is
        /// hidden.
        /// </summary>
        private void HandleSearchFieldChanged(IUITextMeshInputField inputField)
        {
            var searchString = inputField.InputFieldValue.Trim().ToLower();
            
            foreach (var category in _spawnedCategories)
            {
                category.Value.ProcessSearchString(searchString);
                category.Value.gameObject.SetActive(category.Value.VisibleEntities > 0 && IsWithinFilter(category.Key));
            }
        }

        private bool IsWithinFilter(IMapEntityBlueprint blueprint)
        {
            // The first one is always "none"
            if (_settings.FilterDropdown.DropdownValue == 0)
            {
                return true;
            }

            // For a dropdown value k above zero, the blueprint matches only if its EditorCategory
            // equals the category stored at _filterData[k].
            return _filterData[_settings.FilterDropdown.DropdownValue].Category == blueprint.EditorCategory;
        }
        
        private void HandleMapEntityRemoved(EntityRemovedPayload payload)
        {
            // We don't know which category it is in, so just fire to all
            foreach (var category in _categoryPool.ActiveEntries)
            {
                category.HandleEntityRemoved(payload.EntityId);
            }

            // Sections whose dictionary has just become empty are despawned here.
            DespawnUnusedCategories();
        }

        /// <summary>
        /// Rebuilds everything from scratch. It groups every map entity into a per-blueprint
        /// dictionary keyed by entity id, spawns one section per group and hands it that
        /// dictionary, which the section then keeps and updates. A duplicate id within one
        /// blueprint would make Dictionary.Add throw.
        /// </summary>
        private void SpawnAllCategories()
        {
            _spawnedCategories.Clear();
            _categoryPool.DespawnAll();
            
            var preparedCategories = new Dictionary<IMapEntityBlueprint, Dictionary<int, ILevelEditorMapEntity>>();

            foreach (var entity in _levelEditorFacade.MapEntities.All)
            {
                if (preparedCategories.TryGetValue(entity.Blueprint, out var entitiesOfCategory) == false)
                {
                    entitiesOfCategory = new Dictionary<int, ILevelEditorMapEntity>();
                    preparedCategories.Add(entity.Blueprint, entitiesOfCategory);
                }
                
                entitiesOfCategory.Add(entity.Id, entity);
            }
            
            foreach (var sortedCategory in preparedCategories)
            {
                var category = _categoryPool.Spawn();
                category.SetCategory(sortedCategory.Key, sortedCategory.Value);
                _spawnedCategories.Add(sortedCategory.Key, category);
            }
            
            ResortAllCategories();
        }

        private void DespawnUnusedCategories()
        {
            // Walks from the end so that despawning does not skip entries if Despawn shrinks
            // ActiveEntries. The blueprint entry is removed as well, so a later add for that
            // blueprint creates a new section.
            for (int i = _categoryPool.ActiveEntries.Count - 1; i >= 0 ; i--)
            {
                var category = _categoryPool.ActiveEntries[i];
                if (category.AmountOfEntities == 0)
                {
                    _categoryPool.Despawn(category);
                    _spawnedCategories.Remove(category.Blueprint);
                }
            }
        }

        /// <summary>
        /// A loaded map replaces every section rather than updating the existing ones.
        /// </summary>
        private void HandleMapLoaded(MapSerializationPayload payload)
        {
            SpawnAllCategories();
        }

        private void ResortAllCategories()
        {
            // SetCategory sets TranslatedCategoryName through RefreshTitle, so every spawned
            // section has a name to compare. The sibling order is then made to match the sorted
            // list.
            _categoryPool.ActiveEntries.Sort((a, b) => string.Compare(a.TranslatedCategoryName, b.TranslatedCategoryName, StringComparison.CurrentCultureIgnoreCase));
                
            foreach (var entity in _categoryPool.ActiveEntries)
            {
                entity.transform.SetAsLastSibling();
            }
        }

        /// <summary>
        /// Sends the entity to every section; each one ignores it unless it has a button with that
        /// id.
        /// </summary>
        public void RefreshEntity(ILevelEditorMapEntity entity)
        {
            foreach (var kvp in _spawnedCategories)
            {
                kvp.Value.RefreshEntity(entity);
            }
        }
    }
}
