/*
 * Builds the property panel content for one component of the selected map entity. Draw first
 * clears anything left from a previous draw, then adds an optional tooltip description. For each
 * drawable field it creates a container, wraps it in a ToggleOverrideSection, adds an optional
 * header and builds the field's data drawer. An edit is written into the shared
 * _fieldsParentObject through the matching entry in the mapping's Fields, followed by a visibility
 * refresh of every field. Clear destroys all UI that Draw created and detaches its handlers.
 */
using System.Runtime.CompilerServices;
using System;
using System.Collections.Generic;
using System.Linq;
using SongsOfConquest.Client;
using SongsOfConquest.Client.UI;
using UnityEngine;

namespace SongsOfConquest.LevelEditor
{
    public class SelectedMapEntityComponentDrawer : IPropertyWindowContent
    {

        private string _nameKey;
        private List<LevelEditorFieldDrawer> _fieldDrawers;
        private string _componentIdentifier = null;
        private ILevelEditorMapEntity _mapEntity;
        private object _fieldsParentObject = null;

        private ToggleOverrideSection _togglePrefab;

        private readonly Common.Localization.ILocalizationHandler _localizationHandler;

        private IUITextMesh _descriptionText;

        /// <summary>
        /// Records the UI created for each field, so RefreshAll can show or hide it and Clear can
        /// destroy it. HeaderText and HeaderDivider stay null when the field has no header
        /// attribute.
        /// </summary>
        private class Mapping
        {
            public ToggleOverrideSection Toggle;
            public FieldDrawerMapping DrawerMapping;
            public IUITextMesh HeaderText;
            public IUITransform HeaderDivider;
        }

        private List<Mapping> _drawerMappings = new List<Mapping>();

        public SelectedMapEntityComponentDrawer(string nameKey, List<LevelEditorFieldDrawer> fieldDrawers, string componentIdentifier, ILevelEditorMapEntity mapEntity, object fieldsParentObject, ToggleOverrideSection togglePrefab, Common.Localization.ILocalizationHandler localizationHandler)
        {
            _nameKey = nameKey;
            _fieldDrawers = fieldDrawers;
            _componentIdentifier = componentIdentifier;
            _mapEntity = mapEntity;
            _fieldsParentObject = fieldsParentObject;
            _togglePrefab = togglePrefab;
            _localizationHandler = localizationHandler;
        }

        public string NameKey => _nameKey;

        public void Draw(IPropertyPanelDrawer drawer)
        {
            // Clearing first means repeated calls to Draw do not duplicate the description,
            // toggles or value handlers.
            Clear();

            // The description key is NameKey followed by "/Tooltip". When that lookup gives back
            // an empty result, no description text is created.
            var tooltip = _localizationHandler.TryGetText(NameKey + "/Tooltip", string.Empty);
            if (!string.IsNullOrEmpty(tooltip))
            {
                _descriptionText = drawer.FieldFactory.MenuFactory.CreateTextMesh(drawer.FieldFactory.MainContentParent, tooltip);
                _descriptionText.HorizontalAlignment = HorizontalAlignment.Left;
                _descriptionText.VerticalAlignment = VerticalAlignment.Top;
                _descriptionText.WordWrapping = true;
                _descriptionText.RaycastTarget = false;
            }

            foreach (var f in _fieldDrawers)
            {
                // A field the factory cannot draw is logged and skipped, so it gets no toggle, no
                // mapping and no value handler.
                if (!drawer.FieldFactory.CanDraw(f))
                {
                    Debug.LogError(string.Format("Cannot draw field drawer of with identifier/name:{0}. Something is wrong! Type:{1}", f.Identifier, f.Type));
                    continue;
                }

                var fieldContainer = drawer.FieldFactory.CreateContainer(_componentIdentifier, _mapEntity, f);

                // The toggle is instantiated under the container's original parent with its scale
                // reset to one. The container is then re-parented into the toggle's ContentParent,
                // so the header and data drawer created below sit inside the toggle section.
                var toggle = drawer.FieldFactory.SubContainer.InstantiatePrefabForComponent<ToggleOverrideSection>(_togglePrefab, Vector3.zero, Quaternion.identity, fieldContainer.Parent.MonoTransform);
                toggle.transform.localScale = Vector3.one;
                fieldContainer.Parent = toggle.ContentParent;

                var drawerMapping = drawer.FieldFactory.CreateDrawer(_fieldsParentObject, fieldContainer);
                // The toggle starts from the container's IsActive state, stays expanded for the
                // drawer types accepted by ShouldAlwaysBeExpanded, and writes every change back to
                // IsActive.
                toggle.Initialize(fieldContainer.LocalizedName, fieldContainer.IsActive, this.ShouldAlwaysBeExpanded(drawerMapping), fieldContainer.LocalizedTooltip);
                toggle.OnToggleChanged += (x) =>
                {
                    fieldContainer.IsActive = x;
                };


                Mapping mapping = new Mapping()
                {
                    DrawerMapping = drawerMapping,
                    Toggle = toggle,
                };

                // When the field has a header attribute, a yellow bold title and a divider are
                // created in the content parent before the data drawer builds its own UI there.
                if (drawerMapping.HeaderAttribute != null)
                {
                    mapping.HeaderText = drawerMapping.MenuFactory.CreateTextMesh(drawerMapping.FieldContainer.Parent, _localizationHandler.GetText(drawerMapping.HeaderAttribute.HeaderKey));
                    mapping.HeaderText.WordWrapping = true;
                    mapping.HeaderText.RaycastTarget = false;
                    mapping.HeaderText.FontColor = FontColor.Yellow;
                    mapping.HeaderText.FontType = FontType.TextBold20;
                    mapping.HeaderDivider = drawerMapping.MenuFactory.CreateDivider(drawerMapping.FieldContainer.Parent, 15);
                }

                drawerMapping.DataDrawer.Create(drawerMapping.MenuFactory);
                _drawerMappings.Add(mapping);
                // Clear sets OnValueChanged to null, which removes this closure along with any
                // other handler.
                fieldContainer.OnValueChanged += () =>
                {
                    HandleValueChanged(drawerMapping);
                };
            }
            // Initial visibility is applied only once, after every field has been built.
            RefreshAll();
        }

        private bool ShouldAlwaysBeExpanded(FieldDrawerMapping mapping)
        {
            var d = mapping.DataDrawer;
            // These simple value drawers (primitive, enum, vector, min-max, and faction, troop and
            // commander references) return true. Any other drawer type returns false.
            if (d is PrimitiveDrawer || d is EnumDrawer || d is VectorDrawer || d is FactionReferenceDrawer || d is MinMaxDrawer || d is TroopReferenceDrawer || d is CommanderReferenceDrawer)
                return true;
            return false;
        }

        private void HandleValueChanged(FieldDrawerMapping mapping)
        {
            // The edited field is found by matching its Name to the container's FieldIdentifier.
            // If nothing matches, the edit is dropped and no refresh runs.
            var f = mapping.Fields.FirstOrDefault(x => x.Name == mapping.FieldContainer.FieldIdentifier);
            if (f != null)
            {
                f.SetValue(_fieldsParentObject, mapping.FieldContainer.GetValue());
                // Every mapped field's visibility is refreshed, not just the edited one.
                RefreshAll();
            }
        }

        private void RefreshAll()
        {
            foreach (var m in _drawerMappings)
            {
                bool isVisible = m.DrawerMapping.RefreshVisibility(true);
                // The whole toggle section, including any header inside it, is shown or hidden
                // with the field.
                m.Toggle.gameObject.SetActive(isVisible);
            }
        }

        public void Clear()
        {
            // Each element is set to null after Destroy, so a second Clear, or the Clear at the
            // start of the next Draw, skips it.
            if (_descriptionText != null)
            {
                _descriptionText.Destroy();
                _descriptionText = null;
            }

            foreach (var m in _drawerMappings)
            {
                if (m.HeaderText != null)
                {
                    m.HeaderText.Destroy();
                    m.HeaderText = null;
                }

                if (m.HeaderDivider != null)
                {
                    m.HeaderDivider.Destroy();
                    m.HeaderDivider = null;
                }

                // Detaching first stops the closures created in Draw from running
                // HandleValueChanged or setting IsActive once the UI is destroyed.
                m.DrawerMapping.FieldContainer.OnValueChanged = null;
                m.DrawerMapping.DataDrawer.Destroy();
                m.Toggle.OnToggleChanged = null;
                UnityEngine.Object.Destroy(m.Toggle.gameObject);
            }
            // Emptying the list leaves this object ready for a fresh Draw.
            _drawerMappings.Clear();
        }
    }
}
