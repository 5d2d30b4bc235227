/*
 * Wraps one editable value for the property UI. It exposes the value and its runtime type, a
 * localized name and tooltip, the field's identifier and attributes, and a parent transform. It
 * raises OnValueChanged and OnActiveChanged as callbacks, and SetValue takes a notify flag.
 */
using SongsOfConquest.Client.UI;
using System;
using System.Collections.Generic;

namespace SongsOfConquest.LevelEditor
{
    public interface IFieldContainer
    {
        Action<bool> OnActiveChanged { get; set; }
        Action OnValueChanged { get; set; }
        object GetValue();
        void SetValue(object value, bool notify = true);
        Type ValueType { get; }
        IUITransform Parent { get; set; }
        string LocalizedName { get; }
        string LocalizedTooltip { get; }
        bool IsActive { get; set; }
        string FieldIdentifier { get; }
        T GetAttribute<T>() where T : Attribute;
        IEnumerable<object> GetAllAttributes();
    }
}
