/*
 * Builds editor fields for the members of one fixed class by reflection. The constructor reads the
 * type's instance fields and methods once. Instantiate filters those fields by their attributes
 * and asks the field factory for a child container for each field that remains. It wires each
 * child so that edits are written back into the object and pushed to the parent container. The
 * same field and method arrays go to the show-if and hide-if checks, so a condition can read other
 * members of the object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SongsOfConquest.Client.Menu.Utils;

namespace SongsOfConquest.LevelEditor
{
    public abstract class AbstractCustomClassDrawer : IFieldDrawer
    {
        private const string InitializeMethodName = "LevelEditor_Initialize";
        
        private Type _type;
        private ILevelEditorFieldFactory _fieldFactory;
        
        private FieldInfo[] _fields;
        private MethodInfo[] _methods;

        public abstract bool CanInstantiateFor(Type type);

        public AbstractCustomClassDrawer(Type type, ILevelEditorFieldFactory fieldFactory)
        {
            _type = type;
            _fieldFactory = fieldFactory;

            // Both public and non-public instance fields are fetched here; the visibility rules in
            // Instantiate decide which ones are shown.
            _fields = _type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            _methods = _type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        }

        public virtual bool Instantiate(IMenuFactoryCollection menuFactory, IFieldContainer container)
        {
            var containerValue = container.GetValue();
            var allEntryContainers = new List<IFieldContainer>();
            var canDraw = false;

            for (var i = 0; i < _fields.Length; i++)
            {
                var field = _fields[i];
                var customAttributes = field.GetCustomAttributes(false);
                
                if (customAttributes.Any(x => x is UnityEngine.HideInInspector))
                {
                    continue;
                }

                if (customAttributes.Any(x => x is LevelEditorHideAttribute))
                {
                    continue;
                }

                // A private field is drawn only when it is marked SerializeField, which follows
                // Unity's own serialization rule. Public fields pass this check without it.
                if (field.IsPrivate)
                {
                    if (!customAttributes.Any(x => x is UnityEngine.SerializeField))
                    {
                        continue;
                    }
                }

                var canBeShown = true;
                foreach (var attribute in customAttributes.OfType<LevelEditorShowIfAttribute>())
                {
                    canBeShown = LevelEditorAttributeUtility.CheckShowIfAttribute(attribute, containerValue, _fields, _methods);
                }

                if (!canBeShown)
                {
                    continue;
                }

                var mustBeHidden = false;
                foreach (var attribute in customAttributes.OfType<LevelEditorHideIfAttribute>())
                {
                    mustBeHidden = LevelEditorAttributeUtility.CheckHideIfAttribute(attribute, containerValue, _fields, _methods);
                }

                if (mustBeHidden)
                {
                    continue;
                }

                // A field whose type the factory cannot draw is skipped quietly, and the rest of
                // the object is still drawn.
                if (!_fieldFactory.CanInstantiateFor(field.FieldType))
                {
                    continue;
                }

                // This check comes after all the filters. A null value therefore throws only when
                // at least one field would be drawn; if no field qualifies, the method returns
                // false instead.
                if (containerValue == null)
                {
                    throw new NotSupportedException($"{_type.Name} value is null or has null values which is not supported by the field drawer. Make sure to instantiate default values on reference types so it's not null");
                }

                // Before each field entry is built, the method named by InitializeMethodName is
                // tried on the value.
                LevelEditorAttributeUtility.TryInvokeMethod(containerValue, _methods, InitializeMethodName);

                var entryContainer = _fieldFactory.Instantiate(container.Parent, field.GetValue(containerValue), field.FieldType, field.Name);
                allEntryContainers.Add(entryContainer);

                // field and entryContainer are declared inside the loop body, so each handler
                // captures its own pair. The updated object is then passed to the parent
                // container, so the edit moves up through nested drawers.
                entryContainer.OnValueChanged += () => {
                    field.SetValue(containerValue, entryContainer.GetValue());
                    container.SetValue(containerValue);
                };

                entryContainer.OnWantsCompleteRedraw += () => container.OnWantsCompleteRedraw?.Invoke();
                entryContainer.IsActive = container.IsActive;
                canDraw = true;
            }

            // Every child built above follows the active state of the parent.
            container.OnActiveChanged += (x) =>
            {
                foreach (var entryContainer in allEntryContainers) 
                {
                    entryContainer.IsActive = x;
                }
            };

            // Returns false when every field was filtered out, for example when a type's only
            // fields are marked LevelEditorHide.
            return canDraw;
        }
    }
}
