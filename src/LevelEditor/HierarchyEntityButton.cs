/*
 * Renders one map entity as a clickable row showing its name, grid coordinates, a modified marker
 * and tooltip details, and reports clicks through the OnClicked delegate. SetEntity must run
 * before Refresh, because it creates the details object that Refresh fills. The owning section
 * calls Refresh again later and sorts rows by TranslatedName, IsModified and Position.
 */
using System;
using System.Linq;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.LevelEditor;
using Zenject;
using UnityEngine;

namespace LevelEditor
{
    public class HierarchyEntityButton : MonoBehaviour
    {
        [SerializeField] private UIButton _button;
        [SerializeField] private UITextMesh _entityName;
        [SerializeField] private UITextMesh _entityInformation;
        [SerializeField] private UIImage _isModifiedImage;
        
        [Inject] private ILocalizationHandler _localizationHandler;
        [Inject] private LevelEditorTooltipUtility _tooltipUtility;
        
        private ILevelEditorMapEntity _entity;
        private LevelEditorMapEntityDetails _details;

        /// <summary>
        /// A settable delegate rather than an event, so the owning section can clear all handlers
        /// at once when the button is despawned.
        /// </summary>
        public Action<ILevelEditorMapEntity> OnClicked { get; set; }

        public string TranslatedName { get; private set; }
        public bool IsModified { get; private set; }
        public Vector2Int Position => _entity.Position; 
        public ILevelEditorMapEntity Entity => _entity;

        public void SetEntity(ILevelEditorMapEntity entity)
        {
            _entity = entity;
            _details = new LevelEditorMapEntityDetails();
            _button.SetDetails(_details);
            
            name = entity.Blueprint.NameKey;

            Refresh();
        }

        public void Refresh()
        {
            // Cleared first so that repeated refreshes do not stack tooltip lines.
            _details.Texts.Clear();

            _tooltipUtility.AddMapEntityInformation(_details, _entity);

            // A custom name in the entity's format takes priority; when it is null or empty, the
            // blueprint's localized name is used instead.
            TranslatedName = string.IsNullOrEmpty(_entity.Format.Name) == false ? _entity.Format.Name : _localizationHandler.GetText(_entity.Blueprint.NameKey);

            _entityInformation.Text = $"({_entity.Position.x}, {_entity.Position.y})";
            _details.Title = TranslatedName; 
            _entityName.Text = TranslatedName;

            IsModified = EvaluateModified();
            _isModifiedImage.Active = IsModified;
        }

        /// <summary>
        /// True if any field of any component is overridden; an entity with no components, or with
        /// none overridden, counts as unmodified.
        /// </summary>
        private bool EvaluateModified()
        {
            var modified = false;
            
            foreach (var componentFormat in _entity.Format.Components)
            {
                if (componentFormat.Fields.Any(componentField => componentField.IsOverridden))
                {
                    modified = true;
                }
            }

            return modified;
        }

        private void OnEnable()
        {
            _button.OnClicked += HandleOnClicked;
        }

        private void HandleOnClicked()
        {
            OnClicked.SafeInvoke(_entity);
        }

        private void OnDisable()
        {
            _button.OnClicked -= HandleOnClicked;
        }
    }
}
