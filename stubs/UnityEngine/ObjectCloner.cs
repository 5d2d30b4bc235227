// Stand-in for the Unity engine's Instantiate: clones a GameObject hierarchy (or an object) with its serialized field values.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Copies what Unity's serializer would: serialized fields are copied, [Serializable] class
    /// values, arrays and lists get new instances, and references to objects inside the cloned
    /// hierarchy are remapped to their clones. Non-serialized fields keep their constructor values.
    /// </summary>
    internal static class ObjectCloner
    {
        private const int MaxDepth = 10;

        internal static Object Clone(Object original, Transform parent, bool worldPositionStays, Vector3? position, Quaternion? rotation)
        {
            if (original == null)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject originalGameObject = original as GameObject ?? (original as Component)?.gameObject;
            if (originalGameObject == null)
            {
                return CloneObject(original);
            }
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            List<GameObject> created = new List<GameObject>();
            GameObject root = CloneTree(originalGameObject, map, created);
            root.name = originalGameObject.name + "(Clone)";
            Dictionary<object, object> plainClones = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component component && !(component is Transform))
                {
                    CopySerializedFields(pair.Key, pair.Value, map, plainClones);
                }
            }

            Transform rootTransform = root.transform;
            Transform originalTransform = originalGameObject.transform;
            if (parent != null)
            {
                rootTransform.SetParentDirect(parent);
                parent.Children.Add(rootTransform);
                if (worldPositionStays)
                {
                    rootTransform.position = originalTransform.position;
                    rootTransform.rotation = originalTransform.rotation;
                }
            }
            else
            {
                rootTransform.localPosition = originalTransform.position;
                rootTransform.localRotation = originalTransform.rotation;
            }
            if (position.HasValue)
            {
                rootTransform.position = position.Value;
            }
            if (rotation.HasValue)
            {
                rootTransform.rotation = rotation.Value;
            }

            BlankReferences.Fill(created);
            if (!EngineHost.DeferAwake)
            {
                EngineHost.AwakeNew(created);
            }
            return map[original];
        }

        private static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map, List<GameObject> created)
        {
            Transform originalTransform = original.transform;
            GameObject clone = originalTransform is RectTransform
                ? new GameObject(original.name, typeof(RectTransform))
                : new GameObject(original.name);
            clone.SetActiveSilently(original.activeSelf);
            clone.layer = original.layer;
            clone.tag = original.tag;
            created.Add(clone);
            map[original] = clone;
            map[originalTransform] = clone.transform;
            clone.transform.CopyPlacementFrom(originalTransform);
            foreach (Component component in original.Components.Skip(1))
            {
                if (!component.IsDestroyed)
                {
                    map[component] = EngineHost.AttachComponent(clone, component.GetType(), (component as Behaviour)?.enabled ?? true, false);
                }
            }
            foreach (Transform child in originalTransform.Children)
            {
                GameObject childClone = CloneTree(child.gameObject, map, created);
                childClone.transform.SetParentDirect(clone.transform);
                clone.transform.Children.Add(childClone.transform);
            }
            return clone;
        }

        private static Object CloneObject(Object original)
        {
            Object clone = (Object)Activator.CreateInstance(original.GetType(), true);
            Dictionary<Object, Object> map = new Dictionary<Object, Object> { { original, clone } };
            CopySerializedFields(original, clone, map, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            clone.name = original.name + "(Clone)";
            if (clone is ScriptableObject scriptableObject)
            {
                scriptableObject.Wake();
            }
            return clone;
        }

        private static void CopySerializedFields(object source, object target, Dictionary<Object, Object> map, Dictionary<object, object> plainClones, int depth = 0)
        {
            foreach (FieldInfo field in SerializationRules.GetSerializedFields(source.GetType()))
            {
                field.SetValue(target, CloneValue(field.GetValue(source), map, plainClones, depth));
            }
        }

        private static object CloneValue(object value, Dictionary<Object, Object> map, Dictionary<object, object> plainClones, int depth)
        {
            switch (value)
            {
                // A null field stays null in the clone here, while Unity's serializer fills a null
                // field of a [Serializable] class type with a new default instance.
                case null:
                    return null;
                case Object engineObject:
                    return map.TryGetValue(engineObject, out Object mapped) ? mapped : engineObject;
                case string _:
                    return value;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || depth > MaxDepth)
            {
                return value;
            }
            // Here an instance that two fields share stays shared in the clone, and cycles are
            // kept. Unity stores plain [Serializable] class values inline, so after Instantiate
            // each of those fields holds its own copy.
            if (plainClones.TryGetValue(value, out object existing))
            {
                return existing;
            }
            if (value is Array array)
            {
                Array arrayClone = Array.CreateInstance(type.GetElementType(), array.Length);
                plainClones[value] = arrayClone;
                for (int i = 0; i < array.Length; i++)
                {
                    arrayClone.SetValue(CloneValue(array.GetValue(i), map, plainClones, depth + 1), i);
                }
                return arrayClone;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList listClone = (IList)Activator.CreateInstance(type);
                plainClones[value] = listClone;
                foreach (object item in (IList)value)
                {
                    listClone.Add(CloneValue(item, map, plainClones, depth + 1));
                }
                return listClone;
            }
            if (type.IsValueType)
            {
                object structClone = RuntimeHelpers.GetUninitializedObject(type);
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    object fieldValue = field.GetValue(value);
                    bool serialized = SerializationRules.GetSerializedFields(type).Contains(field);
                    field.SetValue(structClone, serialized ? CloneValue(fieldValue, map, plainClones, depth + 1) : fieldValue);
                }
                return structClone;
            }
            if (!SerializationRules.IsSerializableClass(type))
            {
                return value;
            }
            object classClone = CreatePlainInstance(type);
            plainClones[value] = classClone;
            CopySerializedFields(value, classClone, map, plainClones, depth + 1);
            return classClone;
        }

        internal static object CreatePlainInstance(Type type)
        {
            return type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
                ? Activator.CreateInstance(type, true)
                : RuntimeHelpers.GetUninitializedObject(type);
        }
    }
}
