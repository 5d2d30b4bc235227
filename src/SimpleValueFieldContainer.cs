/*
 * Holds one editable value for the level editor's field UI, together with its display name,
 * tooltip and attributes. At construction a null starting value is replaced by a default of
 * ValueType. SetValue raises OnValueChanged and then OnActiveChanged unless told not to.
 * Attributes come from the value's type, not from any member, with optional extra attributes added
 * after them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;

namespace SongsOfConquest.LevelEditor
{
    public class SimpleValueFieldContainer : IFieldContainer
    {
        public Action<bool> OnActiveChanged { get; set; }
        public Action OnValueChanged { get; set; }
        public IUITransform Parent { get; set; }
        public Type ValueType { get; }
        /// <summary>
        /// Without a localization key the raw field name is shown. Otherwise the key is looked up,
        /// with the field name passed as the fallback text.
        /// </summary>
        public string LocalizedName
        {
            get
            {
                if (string.IsNullOrEmpty(_localizationKey))
                    return _fieldName;

                var result = _localizationHandler.TryGetText(_localizationKey, _fieldName);
                return result;
            }
        }

        /// <summary>
        /// The tooltip key is the field's key plus "/Tooltip", so key "A/B" looks up "A/B/Tooltip"
        /// with an empty fallback. No key gives an empty string.
        /// </summary>
        public string LocalizedTooltip
        {
            get
            {
                if (string.IsNullOrEmpty(_localizationKey))
                    return string.Empty;

                var result = _localizationHandler.TryGetText(_localizationKey  + "/Tooltip", string.Empty);
                return result;
            }
        }

        private bool _isActive = true;

        private object _fieldValue;
        private readonly string _fieldName;
        private readonly string _localizationKey;
        private readonly ILocalizationHandler _localizationHandler;
        private object[] _attributes;
        private IEnumerable<object> _extraAttributes;
        private List<object> _allAttributes = new ();
        
        public SimpleValueFieldContainer(object fieldValue, IUITransform parent, Type valueType, string fieldName, string localizationKey, ILocalizationHandler localizationHandler, IEnumerable<object> extraAttributes = null)
        {
            _fieldValue = fieldValue;
            _fieldName = fieldName;
            _localizationKey = localizationKey;
            _localizationHandler = localizationHandler;
            ValueType = valueType;
            Parent = parent;
            _extraAttributes = extraAttributes;
            // Passing false reads only the attributes declared on the type itself and skips
            // inherited ones.
            _attributes = valueType.GetCustomAttributes(false);
            
            // Built once, with the type's attributes first and then the extras.
            _allAttributes.AddRange(_attributes);
            if (_extraAttributes != null)
            {
                _allAttributes.AddRange(_extraAttributes);
            }

            CheckAndCreateFieldValue();
        }
        
        public object GetValue() => _fieldValue;
        
        /// <summary>
        /// With notify set to false neither event fires, so a caller can set a value silently.
        /// </summary>
        public void SetValue(object value, bool notify = true)
        {
            _fieldValue = value;

            if (notify)
            {
                OnValueChanged?.Invoke();
                OnActiveChanged?.Invoke(IsActive);
            }
        }

        public bool IsActive
        {
            get => _isActive;
            // Raises OnActiveChanged even when the value does not change.
            set
            {
                _isActive = value;
                OnActiveChanged?.Invoke(value);
            }
        }

        public string FieldIdentifier => _fieldName;

        /// <summary>
        /// A type attribute wins over an extra one of the same kind. The result is null if neither
        /// source has one.
        /// </summary>
        public T GetAttribute<T>() where T : Attribute
        {
            T attribute = _attributes.OfType<T>().FirstOrDefault();
            attribute ??= _extraAttributes?.OfType<T>().FirstOrDefault();
            
            return attribute;
        }

        public IEnumerable<object> GetAllAttributes()
        {
            // Returns the stored list itself rather than a copy.
            return _allAttributes;
        }
        
        private void CheckAndCreateFieldValue()
        {
            if (_fieldValue != null)
                return;
            
            // Create the default value of the field container.
            try
            {
                // String is special-cased because it has no parameterless constructor. Activator
                // gives the zeroed default for value types and needs a public parameterless
                // constructor for classes.
                _fieldValue = ValueType == typeof(string) ? string.Empty : Activator.CreateInstance(ValueType);
            }
            catch (Exception e)
            {
                // The error is rethrown as InvalidOperationException carrying only the inner
                // message, so construction fails.
                throw new InvalidOperationException($"Failed to create field value of type:{ValueType}. Editor might not work as expected. Exception: {e.Message}");
            }
        }
    }
}
