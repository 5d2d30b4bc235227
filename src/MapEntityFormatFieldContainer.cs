/*
 * Backs one editable field of a component on a level editor map entity, addressed by component
 * identifier and the field drawer's identifier. Values are read and written through the entity
 * with the given object serializer. The entity's overridden flag for the field is exposed as
 * IsActive, and changes are reported through OnActiveChanged and OnValueChanged.
 */
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    public class MapEntityFormatFieldContainer : IFieldContainer
    {
        private readonly string _componentIdentifier;
        private readonly ILevelEditorMapEntity _entity;
        private readonly LevelEditorFieldDrawer _fieldDrawer;
        private readonly IObjectSerializer _objectSerializer;
        private readonly ILocalizationHandler _localizationHandler;

        public Action<bool> OnActiveChanged { get; set; }

        public Action OnValueChanged { get; set; }

        public IUITransform Parent { get; set; }

        public Type ValueType => _fieldDrawer.Type;

        /// <summary>
        /// When the language key has no text, the key itself is shown; the tooltip falls back to
        /// empty.
        /// </summary>
        public string LocalizedName => _localizationHandler.TryGetText(_fieldDrawer.LanguageKey, _fieldDrawer.LanguageKey);

        public string LocalizedTooltip => _localizationHandler.TryGetText(_fieldDrawer.LanguageKey + "/Tooltip", string.Empty);

        public MapEntityFormatFieldContainer(string componentIdentifier, ILevelEditorMapEntity entity, LevelEditorFieldDrawer fieldDrawer, IObjectSerializer objectSerializer, ILocalizationHandler localizationHandler)
        : base()
        {
            _componentIdentifier = componentIdentifier;
            _entity = entity;
            _fieldDrawer = fieldDrawer;
            _objectSerializer = objectSerializer;
            _localizationHandler = localizationHandler;
        }

        public object GetValue()
        {
            // When the entity returns null for the field, the drawer's default value is returned
            // instead.
            return _entity.GetFieldValue(_componentIdentifier, _fieldDrawer.Identifier, _objectSerializer) ?? _fieldDrawer.DefaultValue;
        }

        public void SetValue(object value, bool notify = true)
        {
            _entity.SetField(_componentIdentifier, _fieldDrawer.Identifier, value, _objectSerializer);

            // With notify false the entity is updated silently and neither callback fires.
            if (notify)
            {
                // Listeners get the current overridden flag first, then the value change.
                OnActiveChanged?.Invoke(IsActive);
                OnValueChanged?.Invoke();
            }
        }

        public bool IsActive
        {
            get => _entity.GetFieldOverridden(_componentIdentifier, _fieldDrawer.Identifier);

            set
            {
                if (value)
                {
                    // Activating first writes the current value, which may be the default, to the
                    // entity. Because that write notifies, OnActiveChanged fires with the old flag
                    // before the flag is set, then fires again with true.
                    SetValue(GetValue());
                }

                _entity.SetFieldOverridden(_componentIdentifier, _fieldDrawer.Identifier, value);
                OnActiveChanged?.Invoke(value);
            }
        }

        public string FieldIdentifier => _fieldDrawer.Identifier;

        public T GetAttribute<T>() where T : Attribute
        {
            return _fieldDrawer.GetAttribute<T>();
        }

        public IEnumerable<object> GetAllAttributes()
        {
            return _fieldDrawer.GetAllAttributes();
        }
    }
}
