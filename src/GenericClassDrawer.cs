/*
 * Builds an editor UI for an arbitrary object by reflecting over its instance fields and creating
 * one child container and drawer per eligible field through the field factory. SetContainer must
 * run before Create, because it caches the field and method lists of the container's value type.
 * Create filters fields by attributes, content profile and factory support, and instantiates the
 * container value when it is null. It then wires each child's value changes back into the field,
 * into the parent container and into a visibility refresh. The stored mappings are the shared
 * state that activation changes, Refresh and Destroy all walk over.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Cysharp.Threading.Tasks;
using SongsOfConquest.Client;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.Settings;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using UnityEngine;
using UnityEngine.Scripting;

namespace SongsOfConquest.LevelEditor
{
    [Preserve]
    public class GenericClassDrawer : IFieldDrawer
    {
        /// <summary>
        /// Pairs a child drawer with the optional header text and divider created for it, so
        /// Destroy can tear down all three together.
        /// </summary>
        private class Mapping
        {
            public FieldDrawerMapping Drawer;
            public IUITextMesh HeaderText;
            public IUITransform HeaderDivider;
        }
        
        private ILevelEditorFieldFactory _fieldFactory;
        private ILocalizationHandler _localizationHandler;
        private readonly IClientSettings _clientSettings;
        
        private FieldInfo[] _fields;
        private MethodInfo[] _methods;
        private const string InitializeMethodName = "LevelEditor_Initialize";
        /// <summary>
        /// One entry per drawn field, in field order; Create fills it and Destroy empties it.
        /// </summary>
        private List<Mapping> _allCreatedMappings = new();
        
        /// <summary>
        /// Scratch list reused for every field: it is cleared per field and copied with ToArray
        /// before reaching the factory, so contents never carry over between fields.
        /// </summary>
        private List<object> _extraAttributes = new();
        private IFieldContainer _container;
        
        [Preserve]
        public GenericClassDrawer(ILevelEditorFieldFactory fieldFactory, ILocalizationHandler localizationHandler, IClientSettings clientSettings)
        {
            _fieldFactory = fieldFactory;
            _localizationHandler = localizationHandler;
            _clientSettings = clientSettings;
        }
        
        public void SetContainer(IFieldContainer container)
        {
            _container = container;
            // Includes non-public fields so that private fields marked SerializeField can be
            // drawn; Create later drops private fields that lack that attribute.
            _fields = _container.ValueType.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            // Cached so Create can pass them to LevelEditorAttributeUtility.TryInvokeMethod
            // together with InitializeMethodName.
            _methods = _container.ValueType.GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
        }

        public void Create(IMenuFactoryCollection menuFactory)
        {
            // Read once; every field callback mutates this same object and passes it back through
            // SetValue, so edits to different fields accumulate on one instance.
            object containerValue = _container.GetValue();
            
            for (var i = 0; i < _fields.Length; i++)
            {
                var field = _fields[i];
                var attributes = field.GetCustomAttributes(false);
                
                // Fields hidden from the Unity inspector or from the level editor are skipped
                // before any other check.
                if (attributes.Any(x => x is HideInInspector))
                {
                    continue;
                }
                if (attributes.Any(x => x is LevelEditorHideAttribute))
                {
                    continue;
                }
                
                // Adventure and Battle attributes are forwarded to the child container; only the
                // first attribute of each kind is taken.
                _extraAttributes.Clear();
                if (attributes.Any(x => x is AdventureAttribute))
                {
                    _extraAttributes.Add(attributes.First(x => x is AdventureAttribute));
                }
                if (attributes.Any(x => x is BattleAttribute))
                {
                    _extraAttributes.Add(attributes.First(x => x is BattleAttribute));
                }
                // Private fields are drawn only when marked SerializeField; public fields pass
                // this check regardless.
                if (field.IsPrivate) 
                {
                    if (!attributes.Any(x => x is SerializeField))
                    {
                        continue;
                    }
                }
               
                // Without a LevelEditorAttribute the field skips the editor-only and
                // content-profile filters, and its label key is derived from the type and field
                // names.
                var levelEditorAttribute = attributes.FirstOrDefault(x => x is LevelEditorAttribute) as LevelEditorAttribute;
                if (levelEditorAttribute != null)
                {
                    if (levelEditorAttribute.UnityEditorOnly)
                    {
                        if (!Application.isEditor)
                        {
                            continue;
                        }
                    }
                    // Fields whose attribute names a content profile not included in the current
                    // debug profile are left out.
                    if (!_clientSettings.Debug.ContentProfile.IsIncludedInProfile(levelEditorAttribute.ValidContentProfile))
                    {
                        continue;
                    }
                }
                
                // Undrawable types are skipped before the null-value fallback, so a type with no
                // drawable fields is never instantiated here.
                if (!_fieldFactory.CanDraw(field.FieldType))
                {
                    continue;
                }
                
                // Reached only while the value is still null, which means at most once: after the
                // first drawable field, containerValue is non-null.
                if (containerValue == null)
                {
                    try
                    {
                        // Needs a parameterless constructor on the value type; any exception it
                        // throws is replaced by a NotSupportedException.
                        containerValue = Activator.CreateInstance(_container.ValueType);
                        _container.SetValue(containerValue, false);
                    }
                    catch (Exception)
                    {
                        throw new NotSupportedException($"{_container.ValueType.Name} value is null or has null values which is not supported by the field drawer. Creating one with reflection didn't work either. Make sure to instantiate default values on reference types so it's not null");
                    }
                }
                    
                // Sits inside the loop, so the initialize hook is attempted once per drawn field
                // rather than once per Create call.
                LevelEditorAttributeUtility.TryInvokeMethod(containerValue, _methods, InitializeMethodName);

                // Example: field Size on a type named Army with no LevelEditorAttribute gets the
                // key DataTypes/Army/Size.
                var nameKey = levelEditorAttribute != null
                    ? levelEditorAttribute.LanguageKey
                    : $"DataTypes/{_container.ValueType.Name}/{field.Name}";

                // The child starts from the field's current value; extra attributes are passed as
                // null rather than as an empty array when none were found.
                var entryContainer = _fieldFactory.CreateContainer(_container.Parent, field.GetValue(containerValue), field.FieldType,
                    field.Name, nameKey, _extraAttributes.Count == 0 ? null : _extraAttributes.ToArray());
                    
                // The closure captures this field and the shared containerValue. It writes the
                // child's value into the field, pushes the whole object to the parent container,
                // and then re-runs visibility for every sibling drawer.
                entryContainer.OnValueChanged += () =>
                {
                    field.SetValue(containerValue, entryContainer.GetValue());
                    _container.SetValue(containerValue);
                    Refresh(true);
                };

                // Children start with the parent's active state; later changes reach them through
                // HandleContainerActiveChanged.
                entryContainer.IsActive = _container.IsActive;

                var drawer = _fieldFactory.CreateDrawer(containerValue, entryContainer);
                var mapping = new Mapping
                {
                    Drawer = drawer
                };
                // A header attribute adds a wrapped, light-gray heading and a divider (argument
                // 15) to the same parent, both created before the drawer's own UI.
                if (drawer.HeaderAttribute != null)
                {
                    mapping.HeaderText = drawer.MenuFactory.CreateTextMesh(drawer.FieldContainer.Parent, 
                        _localizationHandler.GetText(drawer.HeaderAttribute.HeaderKey));
                    mapping.HeaderText.WordWrapping = true;
                    mapping.HeaderText.RaycastTarget = false;
                    mapping.HeaderText.FontColor = FontColor.LightGray;
                    mapping.HeaderText.FontType = FontType.Header1;
                    mapping.HeaderDivider = drawer.MenuFactory.CreateDivider(drawer.FieldContainer.Parent, 15);
                }
                
               _allCreatedMappings.Add(mapping);
                
                // The child's UI is built only after its mapping is stored, and its visibility is
                // applied right away.
                drawer.DataDrawer.Create(menuFactory);
                drawer.RefreshVisibility(true);
            }

            // Subscribed once after the loop; Destroy removes this same handler, so Create and
            // Destroy are meant to be paired.
            _container.OnActiveChanged += HandleContainerActiveChanged;
            Refresh(true);
        }

        /// <summary>
        /// Copies the parent's active flag onto every child container.
        /// </summary>
        private void HandleContainerActiveChanged(bool isActive)
        {
            foreach(var drawer in _allCreatedMappings)
            {
                drawer.Drawer.FieldContainer.IsActive = isActive;
            }
        }

        /// <summary>
        /// Forwards shouldShow to each child's RefreshVisibility; this drawer creates no controls
        /// of its own to hide.
        /// </summary>
        public void Refresh(bool shouldShow)
        {
            foreach (var mapping in _allCreatedMappings)
            {
                mapping.Drawer.RefreshVisibility(shouldShow);
            }
        }

        /// <summary>
        /// Unhooks from the parent first. For each mapping it then destroys the headers and the
        /// child drawer and clears the child container's events, so the captured closures stop
        /// writing into the field.
        /// </summary>
        public void Destroy()
        {
            _container.OnActiveChanged -= HandleContainerActiveChanged;
            foreach(var drawer in _allCreatedMappings)
            {
                if (drawer.HeaderText != null)
                {
                    drawer.HeaderText.Destroy();
                    drawer.HeaderText = null;
                }
                if (drawer.HeaderDivider != null)
                {
                    drawer.HeaderDivider.Destroy();
                    drawer.HeaderDivider = null;
                }
                drawer.Drawer.DataDrawer.Destroy();
                drawer.Drawer.FieldContainer.OnActiveChanged = null;
                drawer.Drawer.FieldContainer.OnValueChanged = null;
            }
            // Emptied so that later Refresh or activation calls touch nothing.
            _allCreatedMappings.Clear();
        }
    }
}
