/*
 * Builds level editor field drawers and the containers that hold their values. At construction it
 * scans every loaded assembly for concrete IFieldDrawer classes and maps each type named in their
 * FieldDrawerAttribute to that class. Types without a mapping fall back to an enum, list or
 * generic class drawer. Drawers are instantiated through a child DI container, which also holds
 * one LevelEditorFieldInput shared by them. Dispose releases that input's subscription. Reflected
 * field and method lists are cached per type for the factory's lifetime.
 */
using SongsOfConquest.Client.Menu.ListMenu;
using SongsOfConquest.Client.Menu.Utils;
using SongsOfConquest.Client.UI;
using SongsOfConquest.Common.Localization;
using SongsOfConquest.Common.Map;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Zenject;

namespace SongsOfConquest.LevelEditor
{
    public class LevelEditorFieldFactory : ILevelEditorFieldFactory, IDisposable
    {
        public class Settings
        {
            public UITransform parent;
        }

        #region Injected Properties
        private readonly ILocalizationHandler _localizationHandler;
        private readonly IMenuFactoryCollection _menuFactory;
        private readonly IObjectSerializer _objectSerializer;
        private readonly Settings _settings;
        private readonly DiContainer _container;
        private readonly LevelEditorFieldInput _fieldInput;
        #endregion

        #region Private Properties
        /// <summary>
        /// The three fallback drawers are left out of the attribute mapping and picked by
        /// GetDrawerType from the shape of the value type.
        /// </summary>
        private Type _enumDrawer;
        private Type _listDrawer;
        private Type _genericDrawer;

        /// <summary>
        /// Maps an exact value type to a drawer class. Each type may appear once, and a second
        /// claim makes construction throw.
        /// </summary>
        private Dictionary<Type, Type> _drawerMappings = new Dictionary<Type, Type>();
        private Dictionary<Type, List<FieldInfo>> _fieldInfoCache = new Dictionary<Type, List<FieldInfo>>();
        private Dictionary<Type, List<MethodInfo>> _methodInfoCache = new Dictionary<Type, List<MethodInfo>>();
        #endregion END: Private Properties

        #region Con-/Destruction
        public LevelEditorFieldFactory(ILocalizationHandler localizationHandler, [Inject(Id = "inspector")] IConcreteMenuFactoryCollection menuFactory, IObjectSerializer objectSerializer, Settings settings, DiContainer container, Client.InputManagement.IInputManager inputManager)
        {
            _localizationHandler = localizationHandler;
            _menuFactory = menuFactory;
            _objectSerializer = objectSerializer;
            _settings = settings;

            // The field input binding is made on this child container, so drawers created through
            // it can receive it while the injected parent container stays unchanged.
            _container = container.CreateSubContainer();

            _fieldInput = new LevelEditorFieldInput(inputManager);
            _container.Bind<LevelEditorFieldInput>().FromInstance(_fieldInput).AsSingle();

            _enumDrawer = typeof(EnumDrawer);
            _listDrawer = typeof(GenericListDrawer);
            _genericDrawer = typeof(GenericClassDrawer);

            // This must run after the three fallback types are assigned, because the scan skips
            // them by comparison. Run earlier, they would be treated as ordinary drawers and need
            // FieldDrawerAttribute.
            BuildDrawerMappings();
        }
        #endregion

        private void BuildDrawerMappings()
        {
            var dataDrawerType = typeof(IFieldDrawer);

            // Every type of every loaded assembly is examined; only concrete classes assignable to
            // IFieldDrawer are kept.
            var dataDrawers = AppDomain.CurrentDomain.GetAssemblies().SelectMany(s => s.GetTypes()).Where(p =>
            dataDrawerType.IsAssignableFrom(p) &&
            p.IsClass &&
            !p.IsAbstract);

            foreach (var drawer in dataDrawers)
            {
                if (drawer == _enumDrawer || drawer == _listDrawer || drawer == _genericDrawer)
                    continue;

                var typesToDraw = (FieldDrawerAttribute[])Attribute.GetCustomAttributes(drawer, typeof(FieldDrawerAttribute));

                // Every drawer other than the fallbacks must carry at least one
                // FieldDrawerAttribute, or the constructor throws.
                if (typesToDraw.Length == 0)
                    throw new InvalidOperationException("Drawer with type:" + drawer.Name + " does not have any attributes to tell which type(s) to draw! Need to add a FieldDrawerAttribute to the class");

                foreach (var data in typesToDraw)
                {
                    // Two drawers claiming the same type, or one drawer naming a type twice,
                    // throws with both class names in the message.
                    if (_drawerMappings.ContainsKey(data.TypeToDraw))
                        throw new InvalidOperationException("Found duplicate drawers for type:" + data.TypeToDraw.Name + " when adding " + drawer.Name + ". A class with name:" + _drawerMappings[data.TypeToDraw].Name + " is already assigned to it.");

                    _drawerMappings.Add(data.TypeToDraw, drawer);
                }
            }
        }

        /// <summary>
        /// Only public instance fields are listed. Later calls for the same type return the same
        /// cached list instance.
        /// </summary>
        private List<FieldInfo> GetFields(Type objectType)
        {
            if (!_fieldInfoCache.TryGetValue(objectType, out var fieldInfoList))
            {
                var bindings = BindingFlags.Public | BindingFlags.Instance;

                fieldInfoList = objectType.GetFields(bindings).ToList();

                _fieldInfoCache.Add(objectType, fieldInfoList);
            }

            return fieldInfoList;
        }

        private List<MethodInfo> GetMethods(Type objectType)
        {
            if (!_methodInfoCache.TryGetValue(objectType, out var methodInfoList))
            {
                // Unlike GetFields, this includes non-public instance methods.
                var bindings = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

                methodInfoList = objectType.GetMethods(bindings).ToList();

                _methodInfoCache.Add(objectType, methodInfoList);
            }

            return methodInfoList;
        }

        #region ILevelEditorFieldFactory Implementation
        public IFieldContainer CreateContainer(IUITransform parent, object startValue, Type valueType, string fieldName, string localizationKey, IEnumerable<object> extraAttributes)
        {
            return new SimpleValueFieldContainer(startValue, parent, valueType, fieldName, localizationKey, _localizationHandler, extraAttributes);
        }

        public IFieldContainer CreateContainer(LevelEditorFieldDrawer fieldDrawer)
        {
            // The drawer's default value, type, identifier and language key fill the container,
            // which is placed under the configured parent and has no extra attributes.
            return new SimpleValueFieldContainer(fieldDrawer.DefaultValue, _settings.parent, fieldDrawer.Type, fieldDrawer.Identifier, fieldDrawer.LanguageKey, _localizationHandler, null);
        }

        public IFieldContainer CreateContainer(string componentIdentifier, ILevelEditorMapEntity entity, LevelEditorFieldDrawer fieldDrawer)
        {
            // The value is read from and written to the entity's component, and the configured
            // parent is assigned after construction.
            return new MapEntityFormatFieldContainer(componentIdentifier, entity, fieldDrawer, _objectSerializer, _localizationHandler)
            {
                Parent = _settings.parent,
            };
        }

        /// <summary>
        /// Returns null after logging an error when no drawer fits the container's value type.
        /// Otherwise the drawer is created, given the container, and packed with the parent
        /// object's fields, methods and field attributes.
        /// </summary>
        public FieldDrawerMapping CreateDrawer(object fieldParentObject, IFieldContainer fieldContainer)
        {
            var drawerType = GetDrawerType(fieldContainer.ValueType);

            if (drawerType == null)
            {
                UnityEngine.Debug.LogError("Failed to find a suitable drawer for object with type: " + fieldContainer.ValueType.Name);

                return null;
            }

            // Instantiating through the child container lets the drawer's constructor receive its
            // dependencies, including the shared LevelEditorFieldInput.
            var drawer = (IFieldDrawer)_container.Instantiate(drawerType);
            drawer.SetContainer(fieldContainer);

            var fields = GetFields(fieldParentObject.GetType());
            // Attributes are found by matching FieldIdentifier against the parent object's public
            // instance field names. With no match, the show-if, hide-if and header attributes all
            // stay null.
            var fieldFromParentObject = fields.FirstOrDefault(x => x.Name == fieldContainer.FieldIdentifier);
            var fieldAttributes = fieldFromParentObject?.GetCustomAttributes(false);

            var fieldDrawerMapping = new FieldDrawerMapping
            {
                FieldParentObject = fieldParentObject,
                DataDrawer = drawer,
                FieldContainer = fieldContainer,
                Fields = fields,
                Methods = GetMethods(fieldParentObject.GetType()),

                ShowIfAttribute = fieldAttributes != null ? fieldAttributes.OfType<LevelEditorShowIfAttribute>().FirstOrDefault() : null,
                HideIfAttribute = fieldAttributes != null ? fieldAttributes.OfType<LevelEditorHideIfAttribute>().FirstOrDefault() : null,
                HeaderAttribute = fieldAttributes != null ? fieldAttributes.OfType<LevelEditorHeaderAttribute>().FirstOrDefault() : null,

                MenuFactory = _menuFactory,
            };

            return fieldDrawerMapping;
        }

        /// <summary>
        /// An exact mapping wins; otherwise enums get the enum drawer, and List&lt;T&gt; gets the
        /// list drawer only when T is itself drawable, checked recursively. Any other
        /// non-primitive, non-abstract type gets the generic class drawer. For example, string or
        /// Dictionary&lt;,&gt; gets the generic drawer unless mapped, while an interface or an
        /// unmapped primitive gets none. A null type gives null.
        /// </summary>
        private Type GetDrawerType(Type type)
        {
            Type drawerType = null;

            if (type != null && !_drawerMappings.TryGetValue(type, out drawerType))
            {
                if (type.IsEnum)
                {
                    drawerType = _enumDrawer;
                }
                else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                {
                    // List<> has exactly one type argument, so Single always succeeds here.
                    var genericType = type.GetGenericArguments().Single();

                    if (CanDraw(genericType))
                    {
                        drawerType = _listDrawer;
                    }
                }
                else if (!type.IsPrimitive && !type.IsAbstract)
                {
                    drawerType = _genericDrawer;
                }
            }

            return drawerType;
        }

        public DiContainer SubContainer => _container;

        public IUITransform MainContentParent => _settings.parent;

        public IMenuFactoryCollection MenuFactory => _menuFactory;
        #endregion

        #region ICanDrawValue Implementation
        public bool CanDraw(LevelEditorFieldDrawer fieldDrawer)
        {
            return CanDraw(fieldDrawer.Type);
        }

        public bool CanDraw(Type type)
        {
            // A type is drawable exactly when GetDrawerType finds a drawer, so null and unmapped
            // primitive or abstract types return false.
            return GetDrawerType(type) != null;
        }
        #endregion

        #region IDisposable
        public void Dispose()
        {
            // Removes the primary input subscription made when the field input was built.
            _fieldInput.Dispose();
        }
        #endregion
    }
}
