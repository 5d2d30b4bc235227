/*
 * Shows one blueprint's map entities as a collapsible list of pooled HierarchyEntityButton rows.
 * The title shows how many rows are visible and how many of them are modified. The Zenject inject
 * method creates the button pool before HierarchyPanel calls SetCategory, which stores the entity
 * dictionary, spawns and sorts one button per entity, and draws the title. HandleEntityAdded,
 * HandleEntityRemoved, RefreshEntity and ProcessSearchString then update the buttons and that
 * shared dictionary, and recount the title. Clicking a row selects its entity and moves the camera
 * to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennelia.Cartography;
using SongsOfConquest;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Entities;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using Zenject;
using UnityEngine;

namespace LevelEditor
{
    public class HierarchyCategorySection : MonoBehaviour
    {
        [SerializeField] private UIButton _expandButton;
        [SerializeField] private UIImage _expandedImage;
        [SerializeField] private UIImage _notExpandedImage;
        [SerializeField] private UITextMesh _categoryName;
        [SerializeField] private UITextMesh _isModifiedText;
        [SerializeField] private UITransform _contentParent;
        [SerializeField] private HierarchyEntityButton _entityButtonPrefab;
        
        [Inject] private DiContainer _container;
        [Inject] private ILocalizationHandler _localizationHandler;
        [Inject] private ICameraTool _cameraTool;
        [Inject] private SongsOfConquest.Client.ICameraController _cameraController;
        [Inject] private ICartographyConverter _converter;
        
        public string TranslatedCategoryName { get; private set; }
        /// <summary>
        /// Counts the entity dictionary, not the buttons. A search that hides every row therefore
        /// leaves this above zero, and the panel does not despawn the section.
        /// </summary>
        public int AmountOfEntities => _entitiesInCategory.Count;
        public IMapEntityBlueprint Blueprint => _blueprint;
        /// <summary>
        /// Counts only the buttons still shown after the last search; the panel hides the section
        /// when this is zero.
        /// </summary>
        public int VisibleEntities => _entityPool.ActiveEntries.Count(x => x.gameObject.activeSelf);
        
        private bool _isExpanded;
        private SimpleGameObjectPool<HierarchyEntityButton> _entityPool;
        private Dictionary<int, ILevelEditorMapEntity> _entitiesInCategory;
        
        private IMapEntityBlueprint _blueprint;
        
        /// <summary>
        /// Keeps a reference to the dictionary rather than a copy, so later adds and removals here
        /// also change the caller's dictionary. SetExpanded reapplies the stored flag so the icons
        /// and content match it; a new section starts collapsed because the field defaults to
        /// false.
        /// </summary>
        public void SetCategory(IMapEntityBlueprint blueprint, Dictionary<int, ILevelEditorMapEntity> entitiesInCategory)
        {
            _blueprint = blueprint;
            _entitiesInCategory = entitiesInCategory;
            
            name = _blueprint.NameKey;
            
            SpawnAllButtons();
            SetExpanded(_isExpanded); 
            
            RefreshTitle();
        }

        private void OnEnable()
        {
            _expandButton.OnClicked += ToggleExpanded;
        }
        
        private void OnDisable()
        {
            _expandButton.OnClicked -= ToggleExpanded;
        }
        
        /// <summary>
        /// Counts only active buttons. With search 'tre' and three of five rows matching, the title
        /// reads the category name followed by (3), and the modified label appears only when at
        /// least one visible row is modified.
        /// </summary>
        private void RefreshTitle()
        {
            var visibleCount = _entityPool.ActiveEntries.Count(x => x.gameObject.activeSelf);
            var modifiedCount = _entityPool.ActiveEntries.Count(x => x.gameObject.activeSelf && x.IsModified);
            TranslatedCategoryName = _localizationHandler.GetText(_blueprint.NameKey);
            _categoryName.Text = $"{TranslatedCategoryName} ({visibleCount})";
            _isModifiedText.Text = _localizationHandler.GetText("LevelEditor/Hierarchy/Category/ModifiedCount", modifiedCount);
            _isModifiedText.Active = modifiedCount > 0;
        }
        
        /// <summary>
        /// Expects searchString to be already trimmed and lowercased, as HierarchyPanel passes it,
        /// because only the button name is lowercased here; a null or empty string shows every row.
        /// </summary>
        public void ProcessSearchString(string searchString)
        {
            if (string.IsNullOrEmpty(searchString) == true)
            {
                foreach (var entityButton in _entityPool.ActiveEntries)
                {
                    entityButton.gameObject.SetActive(true);
                }
            }
            else
            {
                foreach (var entityButton in _entityPool.ActiveEntries)
                {
                    // A substring match: a row named Oak Tree shows for 'tree' because its
                    // lowercased name contains it.
                    entityButton.gameObject.SetActive(entityButton.TranslatedName.ToLower().Contains(searchString));
                }
            }
            
            RefreshTitle();
        }

        /// <summary>
        /// Zenject calls this after field injection, so _container is already set; the pool must
        /// exist before SetCategory or any handler runs.
        /// </summary>
        [Inject]
        private void Initialize()
        {
            _entityPool = new SimpleGameObjectPool<HierarchyEntityButton>(_entityButtonPrefab, _contentParent.MonoTransform, _container); 
            _entityPool.OnDespawned += HandleEntityDespawned;
        }

        private void OnDestroy()
        {
            if (_entityPool != null)
            {
                _entityPool.DespawnAll();
                _entityPool.OnDespawned -= HandleEntityDespawned;
                _entityPool = null;
            }
        }

        private void ToggleExpanded()
        {
            SetExpanded(!_isExpanded);
        }
        
        private void SetExpanded(bool isExpanded)
        {
            _isExpanded = isExpanded;
            _expandedImage.gameObject.SetActive(isExpanded);
            _notExpandedImage.gameObject.SetActive(!isExpanded);
            _contentParent.Active = isExpanded;
        }

        private void SpawnAllButtons()
        {
            _entityPool.DespawnAll();
            
            foreach (var kvp in _entitiesInCategory)
            {
                var button = _entityPool.Spawn();
                button.OnClicked += HandleEntityClicked;
                button.SetEntity(kvp.Value);
            }
            
            ResortAllEntities();
        }

        public void HandleEntityRemoved(int entityId)
        {
            // Walks from the end so that despawning inside the loop does not skip entries if
            // Despawn shrinks ActiveEntries; every button with a matching id is removed.
            for (int i = _entityPool.ActiveEntries.Count - 1; i >= 0 ; i--)
            {
                var entity = _entityPool.ActiveEntries[i];    
                if (entity.Entity.Id == entityId)
                {
                    _entityPool.Despawn(entity);
                }
            }
            
            _entitiesInCategory.Remove(entityId);
            
            RefreshTitle();
        }

        /// <summary>
        /// Sorts modified rows first, then by translated name ignoring case, then by x and then y.
        /// For example, two unmodified rows named Tree at (3,5) and (3,2) tie on name and x, so
        /// (3,2) comes first. Setting each transform as last sibling in list order makes the
        /// on-screen order match the list.
        /// </summary>
        private void ResortAllEntities()
        {
            _entityPool.ActiveEntries.Sort((a, b) =>
            {
                // The operands are reversed so that true sorts before false, which puts modified
                // rows at the top.
                var modifiedResult = b.IsModified.CompareTo(a.IsModified);

                if (modifiedResult == 0)
                {
                    var namesResult = string.Compare(a.TranslatedName, b.TranslatedName, StringComparison.CurrentCultureIgnoreCase);

                    if (namesResult == 0)
                    {
                        var xPositionResult = a.Position.x.CompareTo(b.Position.x);

                        if (xPositionResult != 0)
                        {
                            return xPositionResult;
                        }

                        return a.Position.y.CompareTo(b.Position.y);
                    }
                    
                    return namesResult;
                }
                
                return modifiedResult;
            });
                
            foreach (var entity in _entityPool.ActiveEntries)
            {
                entity.transform.SetAsLastSibling();
            }
        }

        public void RefreshEntity(ILevelEditorMapEntity entity)
        {
            if (entity == null)
            {
                return;
            }
            
            bool found = false;
            
            // Stops at the first button with the entity's id. The title is recounted only when a
            // button was found, since that row's modified state may have changed.
            foreach (var button in _entityPool.ActiveEntries)
            {
                if (button.Entity.Id == entity.Id)
                {
                    button.Refresh();
                    found = true;
                    break;
                }
            }
            
            if (found)
            {
                RefreshTitle();
            }
        }

        public void HandleEntityAdded(ILevelEditorMapEntity payloadEntity)
        {
            // Dictionary.Add throws if this id is already in the category, before any button is
            // spawned.
            _entitiesInCategory.Add(payloadEntity.Id, payloadEntity);

            var button = _entityPool.Spawn();
            button.OnClicked += HandleEntityClicked;
            button.SetEntity(payloadEntity);
            
            ResortAllEntities();
            
            RefreshTitle();
        }

        /// <summary>
        /// Each spawn subscribes HandleEntityClicked with +=, so clearing the delegate on despawn
        /// keeps a reused button from invoking the handler more than once.
        /// </summary>
        private void HandleEntityDespawned(HierarchyEntityButton despawnedButton)
        {
            despawnedButton.OnClicked = null;
        }

        private void HandleEntityClicked(ILevelEditorMapEntity clickedEntity)
        {
            _cameraTool.SelectMapEntity(clickedEntity);
            _cameraController.MoveToPosition(_converter.PointToWorld(clickedEntity.Position.ToInt2()));
        }
    }
}
